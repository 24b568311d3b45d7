/*
 * Handles keyboard movement and highlighting for the Reception form's input controls, and prints a
 * reception form from its stored row. Most handlers either paint a control yellow on Enter and
 * white on Leave, or move focus to a fixed next control when Return is pressed, which gives a
 * keyboard-only entry order across text boxes, calendars and check boxes. PrintReception5 reads
 * one carreception row by reception number, runs a few more lookups, writes the values into
 * variables of the Reception5 Stimulsoft template and opens a preview. The grid7 and grid10
 * handlers keep tick columns and cell colours in step, and a grid10 tick feeds back into the tick
 * of the current grid7 row. Several menu items and buttons only open modal dialogs: watermark
 * settings, the reception list or the users list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Media;
namespace CarFix
{
    public partial class Reception : Form
    {

        /// <summary>
        /// Opens the watermark settings dialog for the "Reception3" layout in "a4portrate" mode.
        /// ShowDialog is modal, so this handler returns only after that dialog closes.
        /// </summary>
        private void تنظیمپسزمینهToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Public.SettingPrintWatermark ss = new Public.SettingPrintWatermark("Reception3", "a4portrate");
            ss.ShowDialog();
        
        }

        /// <summary>
        /// Focus highlight, repeated for many fields in this file: Enter paints the box yellow and
        /// the matching Leave handler paints it back to white, so only the focused field stands
        /// out.
        /// </summary>
        private void nTextBox9_Enter(object sender, EventArgs e)
        {
            nTextBox9.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox9_Leave(object sender, EventArgs e)
        {
            nTextBox9.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Start of one Return chain: nTextBox8 goes to nTextBox9, then checkBox1, checkBox9,
        /// checkBox10 and textBox13. Other keys are ignored here and behave as usual.
        /// </summary>
        private void nTextBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                nTextBox9.Focus();
            }
        }

        private void receptionPrint_Click(object sender, EventArgs e)
        {
        }

        private void چاپفرمپذیرش3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds and previews the Reception5 report for one reception number within the current
        /// fpCode. If no row matches, the method returns without a message. Every step runs inside
        /// one try, so any failure shows its message and no preview opens. Only the first matching
        /// row is used.
        /// </summary>
        private void PrintReception5(long receptionNo)
        {
            try
            {
                System.Data.DataTable dt = new DataTable();
                // The DataTable created on the line above is replaced at once by the query result.
                // The filter is pCode, the visible reception number, not the pk key that later
                // queries use.
                dt = Public.DBManagement.MainAction.PublicSelect("select * from carreception where pCode = " + receptionNo + " and fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                { }
                else
                {

                    // The viewer is bound to the report now, but the preview only appears at the
                    // final Show call, after all variables are set.
                    Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                    Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                    viewer.Report = report;

                    // The template is read from print\CarFix under the application's startup
                    // folder. Compile runs before any variable is assigned, and every
                    // report["..."] assignment below depends on that order.
                    report.Load(Application.StartupPath + "\\print\\CarFix\\Reception5.mrt");
                    report.Compile();

                    // A tick column counts as set only when its text is exactly "1", and then the
                    // variable gets "*". When the tick is not "1", the date, time and user
                    // variables for that step are not set either, so they keep whatever the
                    // template holds.
                    if (dt.Rows[0]["visitLastTimeTik"].ToString() == "1")
                    {
                        report["visitLastTimeTik"] = "*";
                        // Dates drop their first two characters, and each slash becomes a space.
                        // Example: "AB12/34/56" becomes "12/34/56", then "12 34 56". A stored date
                        // shorter than two characters makes Substring throw, which ends the print
                        // through the outer catch.
                        report["visitLastTimeDate"] = dt.Rows[0]["visitLastTimeDate"].ToString().Substring(2, (dt.Rows[0]["visitLastTimeDate"].ToString()).Length - 2).Replace("/", " ");
                        // The stored user id must convert to Int64. A DBNull here makes Convert
                        // throw while the tick is "1", so the whole print is cancelled with a
                        // message.
                        report["visitLastTimeUser"] = Public.Class1.GetUserName(System.Convert.ToInt64(dt.Rows[0]["visitLastTimeUser"]));
                        report["visitLastTimeTime"] = dt.Rows[0]["visitLastTimeTime"].ToString();
                    }
                    if (dt.Rows[0]["orderSpecialProductTik"].ToString() == "1")
                    {
                        report["orderSpecialProductTik"] = "*";
                        report["orderSpecialProductDate"] = dt.Rows[0]["orderSpecialProductDate"].ToString().Substring(2, (dt.Rows[0]["orderSpecialProductDate"].ToString()).Length - 2).Replace("/", " ");
                        report["orderSpecialProductTime"] = dt.Rows[0]["orderSpecialProductTime"].ToString();
                        report["orderSpecialProductUser"] = Public.Class1.GetUserName(System.Convert.ToInt64(dt.Rows[0]["orderSpecialProductUser"]));
                    }
                    if (dt.Rows[0]["productRecievedTik"].ToString() == "1")
                    {
                        report["productRecievedTik"] = "*";
                        report["productRecievedDate"] = dt.Rows[0]["productRecievedDate"].ToString().Substring(2, (dt.Rows[0]["productRecievedDate"].ToString()).Length - 2).Replace("/", " ");
                        report["productRecievedTime"] = dt.Rows[0]["productRecievedTime"].ToString();
                        report["productRecievedUser"] = Public.Class1.GetUserName(System.Convert.ToInt64(dt.Rows[0]["productRecievedUser"]));

                    }
                    // The bar code prints the number passed in, not a column from the row.
                    report["barCode"] = receptionNo.ToString();
                    report["ReceptionParking"] = dt.Rows[0]["ReceptionParking"].ToString();
                    report["tamiratTime"] = dt.Rows[0]["tamiratTime"].ToString();
                    report["lastStartTime"] = dt.Rows[0]["lastStartTime"].ToString();
                    // The Vin is upper-cased for printing only. The stored value is not changed.
                    report["Vin"] = dt.Rows[0]["Vin"].ToString().ToUpper();
                    // The national and eqtesadi codes are joined with one space and then trimmed,
                    // so an empty side leaves no stray space. Example: "" and "123" give " 123",
                    // which trims to "123".
                    report["national_eqtesadiCode"] = (Public.Class1.GetCustomerNationalCode(System.Convert.ToInt64(dt.Rows[0]["customerPK"]))+" "+ Public.Class1.GetCustomerEqtesadiCode(System.Convert.ToInt64(dt.Rows[0]["customerPK"]))).Trim();
                    
                    // Plain flags from here to customerWaiting work the same way: "1" sets "*",
                    // and any other value leaves the variable untouched.
                    if (dt.Rows[0]["periodService"].ToString() == "1")
                    {
                        report["periodService"] = "*";
                    }
                    if (dt.Rows[0]["carwash"].ToString() == "1")
                    {
                        report["carwash"] = "*";
                    }
                    if (dt.Rows[0]["keepParts"].ToString() == "1")
                    {
                        report["keepParts"] = "*";
                    }
                    if (dt.Rows[0]["visitSubmitTik"].ToString() == "1")
                    {
                        report["visitSubmitTik"] = "*";
                        report["visitSubmitDate"] = dt.Rows[0]["visitSubmitDate"].ToString().Substring(2, (dt.Rows[0]["visitSubmitDate"].ToString()).Length - 2).Replace("/", " ");
                        report["visitSubmitTime"] = dt.Rows[0]["visitSubmitTime"].ToString();
                        report["visitSubmitUser"] = Public.Class1.GetUserName(System.Convert.ToInt64(dt.Rows[0]["visitSubmitUser"]));
                    }
                    if (dt.Rows[0]["actionWarranty"].ToString() == "1")
                    {
                        report["actionWarranty"] = "*";
                    }
                    if (dt.Rows[0]["actionInternal"].ToString() == "1")
                    {
                        report["actionInternal"] = "*";
                    }
                    if (dt.Rows[0]["actionMaintenance"].ToString() == "1")
                    {
                        report["actionMaintenance"] = "*";
                    }
                    if (dt.Rows[0]["customerVIP"].ToString() == "1")
                    {
                        report["customerVIP"] = "*";
                    }
                    if (dt.Rows[0]["customerRR"].ToString() == "1")
                    {
                        report["customerRR"] = "*";
                    }
                    if (dt.Rows[0]["customerWaiting"].ToString() == "1")
                    {
                        report["customerWaiting"] = "*";
                    }

                    // The reception date is shortened with the same drop-two-characters,
                    // slash-to-space rule as the step dates above.
                    report["date"] = dt.Rows[0]["pDate"].ToString().Substring(2, (dt.Rows[0]["pDate"].ToString()).Length - 2).Replace("/", " "); 
                    report["time"] = dt.Rows[0]["ptime"].ToString();
                    report["tahvilDate"] = dt.Rows[0]["delivery"].ToString();
                    // The hodoodHazineh text is passed through Public.Class1.money before
                    // printing, and the raw column value is not used.
                    report["hodoodHazineh"] = Public.Class1.money(dt.Rows[0]["hodoodHazineh"].ToString()); 

                    System.Data.DataTable dt1 = new DataTable();
                    // The model description is looked up by modelPK within the same fpCode. When
                    // nothing matches, model stays unset and the print continues. modelCode below
                    // comes straight from the reception row.
                    dt1 = Public.DBManagement.MainAction.PublicSelect("select code,description from carModel where pk = " + dt.Rows[0]["modelPK"] + " and fpCode= " + Public.PublicVars.fpCode);
                    if (dt1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        report["model"] = dt1.Rows[0]["description"].ToString();
                    }

                    report["modelCode"] = dt.Rows[0]["codeModel"].ToString();
                    report["karkard"] = dt.Rows[0]["karkardNow"].ToString();

                    // The plate text is pelakIran4, pelakIran3, pelakIran2, pelakIran1 and
                    // pelakSayer, in that order, joined by single spaces. Trim only clears the
                    // ends. Example: "a","b","","d","" gives "a b  d", with the empty middle part
                    // leaving two spaces.
                    report["pelak"] = (dt.Rows[0]["pelakIran4"].ToString() + " " + dt.Rows[0]["pelakIran3"].ToString() + " " + dt.Rows[0]["pelakIran2"].ToString() + " " + dt.Rows[0]["pelakIran1"].ToString() + " " + dt.Rows[0]["pelakSayer"].ToString()).Trim();


                    // dt1 is reused for the colour lookup. The model result is no longer needed by
                    // this point.
                    dt1 = Public.DBManagement.MainAction.PublicSelect("select description from carColor where pk = " + dt.Rows[0]["colorPK"] + " and fpCode= " + Public.PublicVars.fpCode);
                    if (dt1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        report["color"] = dt1.Rows[0]["description"].ToString();
                    }
                    

                    report["createYear"] = dt.Rows[0]["year"].ToString();



                    // fuelStatus picks one of five bars: 0–19 sets fuel1, 20–39 fuel2, 40–59
                    // fuel3, 60–79 fuel4 and 80–100 fuel5. Example: 45 sets only fuel3. Values
                    // below 0 or above 100 set none, and a value that Int16 cannot hold throws
                    // into the outer catch.
                    if (System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) >= 0 && System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) < 20)
                    {
                        report["fuel1"] = "|";
                    }
                    else if (System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) >= 20 && System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) < 40)
                    {
                        report["fuel2"] = "|";
                    }
                    else if (System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) >= 40 && System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) < 60)
                    {
                        report["fuel3"] = "|";
                    }
                    else if (System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) >= 60 && System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) < 80)
                    {
                        report["fuel4"] = "|";
                    }
                    else if (System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) >= 80 && System.Convert.ToInt16(dt.Rows[0]["fuelStatus"]) <= 100)
                    {
                        report["fuel5"] = "|";
                    }

                    report["description"] = dt.Rows[0]["description"].ToString();


                    // The name and email are looked up by customerPK. The address and the three
                    // phone numbers are read from the reception row itself.
                    report["name"] = Public.Class1.GetCustomerName(System.Convert.ToInt64(dt.Rows[0]["customerPK"]));
                    report["address"] = dt.Rows[0]["address"].ToString();
                    report["homeTel"] = dt.Rows[0]["tel"].ToString();
                    report["workTel"] = dt.Rows[0]["workTel"].ToString();
                    report["mobile"] = dt.Rows[0]["mobile"].ToString();
                    report["email"] = Public.Class1.GetCustomerEmail(System.Convert.ToInt64(dt.Rows[0]["customerPK"]));
                    // The user variable takes Public.PublicVars.userName at print time, not a user
                    // stored with the reception.
                    report["user"] = Public.PublicVars.userName;

                    
                    // Collects per-service notes for this reception, matched by its pk rather than
                    // pCode. Each row with a non-blank description adds a new line, then "user |
                    // product", then another new line and the description. Rows with a blank
                    // description are skipped entirely, and with no rows the variable prints
                    // empty.
                    string users = string.Empty;
                    dt1 = Public.DBManagement.MainAction.PublicSelect("select description,userPK,khadamatPK from CarKhadamatToReception where fpCode = " + Public.PublicVars.fpCode + " and receptionPK = " + dt.Rows[0]["pk"]);
                    if (dt1.Rows.Count > 0)
                    {
                        for (int k = 0; k < dt1.Rows.Count; k++)
                        {
                            if (dt1.Rows[k]["description"].ToString().Trim() != string.Empty)
                            {
                                users = users + System.Environment.NewLine + Public.Class1.GetUserName(System.Convert.ToInt64(dt1.Rows[k]["userPK"])) + " | " + Public.Class1.GetProductName(System.Convert.ToInt64(dt1.Rows[k]["khadamatPK"])) + System.Environment.NewLine + dt1.Rows[k]["description"].ToString();
                            }
                        }
                        // The Trim removes the new line added before the first entry. Example: two
                        // rows give "U1 | P1", "D1", "U2 | P2", "D2" on four lines, with no blank
                        // first line.
                        users = users.Trim();
                    }
                    report["usersDescription"] = users ;

                    #region آخرین پذیرش

                    // Finds earlier receptions of the same car: same vin, smaller pk, same fpCode,
                    // with empty vins excluded. Doubling single quotes keeps a quote inside the
                    // vin from ending the SQL literal. Rows are ordered by pDate, so the last row
                    // is taken as the most recent visit.
                    dt1 = Public.DBManagement.MainAction.PublicSelect("select * from carreception where pk < " + dt.Rows[0]["pk"] + " and fpCode=" + Public.PublicVars.fpCode + " and  vin <> '' and vin = '" + dt.Rows[0]["vin"].ToString().Replace("'", "''") + "' order by pDate");

                    if (dt1.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // Any failure while copying the previous reception's four fields is
                        // swallowed. Fields assigned before the failure stay set, and the print
                        // goes on.
                        try
                        {
                            report["lastVisitDate"] = dt1.Rows[dt1.Rows.Count - 1]["pDate"].ToString();
                            report["lastKarkard"] = dt1.Rows[dt1.Rows.Count - 1]["karkardNow"].ToString();
                            report["LastReception"] = dt1.Rows[dt1.Rows.Count-1]["pCode"].ToString();
                            report["lastDescription"] = dt1.Rows[dt1.Rows.Count-1]["description"].ToString();
                        }
                        catch
                        {}
                    }


                    // malekProb is split on '\n', and the pieces are joined back with
                    // Environment.NewLine, each piece preceded by one. Example: "a\nb" becomes
                    // NewLine, "a", NewLine, "b", and the Trim at cr1 drops the leading NewLine.
                    System.Array ar2 = dt.Rows[0]["malekProb"].ToString().Split('\n');
                    string technicianNotes = string.Empty;
                    
                    for (int i = 0; i < ar2.Length; i++)
                    {
                        try
                        {
                            technicianNotes = technicianNotes + System.Environment.NewLine + ar2.GetValue(i);
                        }
                        catch
                        { }
                    }
                    // karshenasProb is rebuilt with the same split-and-join steps and ends up in
                    // cr2.
                    System.Array ar = dt.Rows[0]["karshenasProb"].ToString().Split('\n');
                    string kar = string.Empty;

                    for (int i = 0; i < ar.Length; i++)
                    {
                        try
                        {
                            kar = kar + System.Environment.NewLine + ar.GetValue(i);
                        }
                        catch
                        { }
                    }

                    

                    #endregion

                    // cr1 receives the rebuilt malekProb text and cr2 the karshenasProb text. Both
                    // are trimmed, so blank text prints as empty.
                    report["cr1"] = technicianNotes.Trim();
                    report["cr2"] = kar.Trim();

                    // The preview opens owned by this form, and only when every step above
                    // succeeded.
                    viewer.Report.Show(this);

                }
            }
            catch (Exception ex)
            {
                // This catch covers the queries, the template load and compile, every Convert and
                // Substring, and Show, so one failure stops the whole print.
                MessageBox.Show(ex.Message);
            }



        }

       
        /// <summary>
        /// Opens the same watermark settings dialog as above, but for the "Reception4" layout.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Public.SettingPrintWatermark ss = new Public.SettingPrintWatermark("Reception4", "a4portrate");
            ss.ShowDialog();
        }

       
        /// <summary>
        /// Up in textBox12 moves focus back to nTextBox7.
        /// </summary>
        private void textBox12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                nTextBox7.Focus();
            }
        }

        /// <summary>
        /// Down and Return both move forward to checkBox1, and Up moves back to nTextBox8. A key
        /// matches at most one of the two tests.
        /// </summary>
        private void nTextBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Down || e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox1.Focus();
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                nTextBox8.Focus();
            }
        }

        private void comboBox11_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the reception list modally with the "Reception" argument. Nothing is read back
        /// from it here.
        /// </summary>
        private void buttonX7_Click(object sender, EventArgs e)
        {
            ReceptionList1 reception = new ReceptionList1("Reception");
            reception.ShowDialog();
        }

        /// <summary>
        /// textBox13 starts the chain textBox13, textBox18, textBox14, maskedTextBox17,
        /// maskedTextBox16, textBox19, textBox17, driven by the KeyDown handlers further down.
        /// </summary>
        private void textBox13_Enter(object sender, EventArgs e)
        {
            textBox13.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox14_Enter(object sender, EventArgs e)
        {
            textBox14.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox14_Leave(object sender, EventArgs e)
        {
            textBox14.BackColor = System.Drawing.Color.White;
        }

        private void textBox13_Leave(object sender, EventArgs e)
        {
            textBox13.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Leave handlers for the masked boxes only restore white. The matching Enter handlers
        /// below also select the text.
        /// </summary>
        private void maskedTextBox9_Leave(object sender, EventArgs e)
        {
            maskedTextBox9.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox8_Leave(object sender, EventArgs e)
        {
            maskedTextBox8.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox12_Leave(object sender, EventArgs e)
        {
            maskedTextBox12.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox11_Leave(object sender, EventArgs e)
        {
            maskedTextBox11.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox15_Leave(object sender, EventArgs e)
        {
            maskedTextBox15.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox14_Leave(object sender, EventArgs e)
        {
            maskedTextBox14.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox10_Leave(object sender, EventArgs e)
        {
            maskedTextBox10.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox7_Leave(object sender, EventArgs e)
        {
            maskedTextBox7.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox17_Leave(object sender, EventArgs e)
        {
            maskedTextBox17.BackColor = System.Drawing.Color.White;
        }

        private void maskedTextBox16_Leave(object sender, EventArgs e)
        {
            maskedTextBox16.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// On Enter, besides the yellow highlight, all text is selected, so typing replaces the old
        /// value instead of inserting into it. The other masked boxes below do the same.
        /// </summary>
        private void maskedTextBox9_Enter(object sender, EventArgs e)
        {
            maskedTextBox9.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox9.SelectAll();
        }

        private void maskedTextBox8_Enter(object sender, EventArgs e)
        {
            maskedTextBox8.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox8.SelectAll();
        }

        private void maskedTextBox12_Enter(object sender, EventArgs e)
        {
            maskedTextBox12.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox12.SelectAll();
        }

        private void maskedTextBox11_Enter(object sender, EventArgs e)
        {
            maskedTextBox11.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox11.SelectAll();
        }

        private void maskedTextBox15_Enter(object sender, EventArgs e)
        {
            maskedTextBox15.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox15.SelectAll();
        }

        private void maskedTextBox14_Enter(object sender, EventArgs e)
        {
            maskedTextBox14.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox14.SelectAll();
        }

        private void maskedTextBox10_Enter(object sender, EventArgs e)
        {
            maskedTextBox10.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox10.SelectAll();
        }

        private void maskedTextBox7_Enter(object sender, EventArgs e)
        {
            maskedTextBox7.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox7.SelectAll();
        }

        private void maskedTextBox17_Enter(object sender, EventArgs e)
        {
            maskedTextBox17.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox17.SelectAll();
        }

        private void maskedTextBox16_Enter(object sender, EventArgs e)
        {
            maskedTextBox16.BackColor = System.Drawing.Color.Yellow;
            maskedTextBox16.SelectAll();
        }

        /// <summary>
        /// Return in textBox15 moves focus to calendar1.
        /// </summary>
        private void textBox15_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                calendar1.Focus();
            }
        }

        private void textBox15_Leave(object sender, EventArgs e)
        {
            textBox15.BackColor = System.Drawing.Color.White;
        }

        private void textBox15_Enter(object sender, EventArgs e)
        {
            textBox15.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Return on the first masked box of a pair moves to its partner: 9 to 8, 12 to 11, 15 to
        /// 14, 10 to 7 and 17 to 16.
        /// </summary>
        private void maskedTextBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox8.Focus();
            }
        }

        private void maskedTextBox12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox11.Focus();
            }
        }

        private void maskedTextBox15_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox14.Focus();
            }
        }

        private void maskedTextBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox7.Focus();
            }
        }

        private void maskedTextBox17_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox16.Focus();
            }
        }

        private void textBox14_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox17.Focus();
            }
        }

        private void textBox13_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                textBox18.Focus();
            }
        }

        /// <summary>
        /// Return walks the check boxes checkBox1, checkBox9, checkBox10, then leaves them for
        /// textBox13.
        /// </summary>
        private void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox9.Focus();
            }
        }

        private void checkBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox10.Focus();
            }
        }

        private void checkBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                textBox13.Focus();
            }
        }

        /// <summary>
        /// A second check box chain: checkBox2 through checkBox7 each move to the next, ending at
        /// checkBox8, which has no Return handler here.
        /// </summary>
        private void checkBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox3.Focus();
            }
        }

        private void checkBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox4.Focus();
            }
        }

        private void checkBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox5.Focus();
            }
        }

        private void checkBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox6.Focus();
            }
        }

        private void checkBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox7.Focus();
            }
        }

        private void checkBox7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox8.Focus();
            }
        }

        /// <summary>
        /// Dates and masked boxes alternate in one chain: calendar4, maskedTextBox9,
        /// maskedTextBox8, calendar5, maskedTextBox12, maskedTextBox11, calendar6, maskedTextBox15,
        /// maskedTextBox14, calendar7, maskedTextBox10, maskedTextBox7, then checkBox2.
        /// </summary>
        private void calendar4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox9.Focus();
            }
        }

        private void calendar5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox12.Focus();
            }
        }

        private void calendar6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox15.Focus();
            }
        }

        private void calendar7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                maskedTextBox10.Focus();
            }
        }

        /// <summary>
        /// maskedTextBox7 closes the date chain by handing focus to checkBox2, the start of the
        /// second check box chain.
        /// </summary>
        private void maskedTextBox7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                checkBox2.Focus();
            }
        }

        private void maskedTextBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                calendar5.Focus();
            }
        }

        private void maskedTextBox11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                calendar6.Focus();
            }
        }

        private void maskedTextBox14_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                calendar7.Focus();
            }
        }

        /// <summary>
        /// Four buttons, buttonX8 to buttonX11, each open the same users list with the "Reception"
        /// argument. None of them read a result afterwards.
        /// </summary>
        private void buttonX8_Click(object sender, EventArgs e)
        {
            UserManagement.UsersList ul = new UserManagement.UsersList("Reception");
            ul.ShowDialog();
        }

        private void buttonX9_Click(object sender, EventArgs e)
        {
            UserManagement.UsersList ul = new UserManagement.UsersList("Reception");
            ul.ShowDialog();
        }

        private void buttonX10_Click(object sender, EventArgs e)
        {
            UserManagement.UsersList ul = new UserManagement.UsersList("Reception");
            ul.ShowDialog();
        }

        private void buttonX11_Click(object sender, EventArgs e)
        {
            UserManagement.UsersList ul = new UserManagement.UsersList("Reception");
            ul.ShowDialog();
        }

        private void buttonX12_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // nTextBox1 must hold a number that fits in Int64. Otherwise Convert throws here,
            // and the error is shown as a message without printing.
            try
            {
                // PrintReception5 catches and shows its own exceptions, so this catch in practice
                // only sees the number conversion failing.
                PrintReception5(System.Convert.ToInt64(nTextBox1.SimpleText));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
        }

        private void calendar4_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// nTextBox10 and textBox17 use the same yellow-on-Enter, white-on-Leave highlight as the
        /// other fields.
        /// </summary>
        private void nTextBox10_Enter(object sender, EventArgs e)
        {
            nTextBox10.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox10_Leave(object sender, EventArgs e)
        {
            nTextBox10.BackColor = System.Drawing.Color.White;
        }

        private void textBox17_Enter(object sender, EventArgs e)
        {
            textBox17.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox17_Leave(object sender, EventArgs e)
        {
            textBox17.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Return in maskedTextBox16 continues the text chain at textBox19, which then passes to
        /// textBox17.
        /// </summary>
        private void maskedTextBox16_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                textBox19.Focus();
            }
        }

        /// <summary>
        /// Return in textBox18 moves to textBox14, the step between textBox13 and maskedTextBox17
        /// in that chain.
        /// </summary>
        private void textBox18_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                textBox14.Focus();
            }
        }

        private void textBox18_Enter(object sender, EventArgs e)
        {
            textBox18.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox18_Leave(object sender, EventArgs e)
        {
            textBox18.BackColor = System.Drawing.Color.White;
        }

        private void textBox19_Enter(object sender, EventArgs e)
        {
            textBox19.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox19_Leave(object sender, EventArgs e)
        {
            textBox19.BackColor = System.Drawing.Color.White;
        }

        private void textBox19_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                textBox17.Focus();
            }
        }

        /// <summary>
        /// A click and an Up or Down key both call Grid7_Select. Running on KeyUp means the arrow
        /// key has already moved the current row.
        /// </summary>
        private void grid7_MouseClick(object sender, MouseEventArgs e)
        {
            Grid7_Select();
        }

        private void grid7_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Grid7_Select();
            }
        }

        /// <summary>
        /// Colours the description7 cell of the current row from its tik7 value, yellow when ticked
        /// and white when not. Convert.ToBoolean returns false for a null cell value, so an empty
        /// tick counts as unticked.
        /// </summary>
        private void grid7_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (Convert.ToBoolean(grid7["tik7", grid7.CurrentCell.RowIndex].Value))
            {
                grid7["description7", grid7.CurrentCell.RowIndex].Style.BackColor = Color.Yellow;
            }
            if (!Convert.ToBoolean(grid7["tik7", grid7.CurrentCell.RowIndex].Value))
            {
                grid7["description7", grid7.CurrentCell.RowIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// After grid10's name10 cell is coloured from tik10, the current grid7 row's tik7 is set
        /// from Public.Class1.GridHasTik over grid10. That is how ticks on grid10 carry into grid7.
        /// The description7 colour of grid7 is not changed here.
        /// </summary>
        private void grid10_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (Convert.ToBoolean(grid10["tik10", grid10.CurrentCell.RowIndex].Value))
            {
                grid10["name10", grid10.CurrentCell.RowIndex].Style.BackColor = Color.Yellow;
            }
            if (!Convert.ToBoolean(grid10["tik10", grid10.CurrentCell.RowIndex].Value))
            {
                grid10["name10", grid10.CurrentCell.RowIndex].Style.BackColor = Color.White;
            }

            if (Public.Class1.GridHasTik(grid10, "tik10"))
            {
                grid7["tik7", grid7.CurrentCell.RowIndex].Value = true;
            }
            else
            {
                grid7["tik7", grid7.CurrentCell.RowIndex].Value = false;
            }
        }

        /// <summary>
        /// Space toggles tik10 on the current row, recolours its name10 cell and calls
        /// vahedUsersDefine after each toggle. Focus then moves to column 1 of the next row, or, on
        /// the last row, to column 2 of the same row. Example: with 3 rows, Space on row 1 lands on
        /// row 2, and on row 2 it stays on row 2.
        /// </summary>
        private void grid10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid10.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(grid10["tik10", grid10.CurrentCell.RowIndex].Value))
                        {
                            grid10["tik10", grid10.CurrentCell.RowIndex].Value = true;
                            grid10["name10", grid10.CurrentCell.RowIndex].Style.BackColor = Color.Yellow;
                            vahedUsersDefine();
                        }
                        else
                        {
                            grid10["tik10", grid10.CurrentCell.RowIndex].Value = false;
                            grid10["name10", grid10.CurrentCell.RowIndex].Style.BackColor = Color.White;
                            vahedUsersDefine();
                        }
                        // A failed move is ignored, so the toggle and the vahedUsersDefine call
                        // still stand.
                        try
                        {
                            if (grid10.Rows.Count - 1 == grid10.CurrentCell.RowIndex)
                            {
                                grid10.CurrentCell = grid10[2, grid10.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid10.CurrentCell = grid10[1, grid10.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        { }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// A click calls vahedUsersDefine first, then Grid10_Select. The Space handler above also
        /// calls vahedUsersDefine, so a tick by key or by mouse takes the same path.
        /// </summary>
        private void grid10_MouseClick(object sender, MouseEventArgs e)
        {
            vahedUsersDefine();
            Grid10_Select();
        }

        private void grid10_Leave(object sender, EventArgs e)
        {
            // On leaving the grid, the current cell is put back on the name column of the same row
            // before vahedUsersDefine runs.
            // With no rows there is no current cell and no user list to keep, so nothing is done.
            if (grid10.CurrentCell == null)
                return;
            grid10.CurrentCell = grid10["name10", grid10.CurrentCell.RowIndex];
            vahedUsersDefine();
        }

    }
}
