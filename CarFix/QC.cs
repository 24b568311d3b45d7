/*
 * Loads, edits and saves a quality-control record for a car reception on a Windows Forms screen.
 * When the form is activated, QC_Activated picks up pending values: a reception PK, a QC PK or a
 * user PK. It then loads the reception details through GetReceptionInfo, or the whole QC row
 * through GetInfo, and resets each pending value to zero after use. Control Tags carry database
 * keys while their Text shows readable values: nTextBox1 holds the reception, and label19,
 * label54, textBox7 and label25 hold users. The status field, "new" or "edit", decides whether
 * buttonX9 inserts through the shared CarQC object or runs an UPDATE keyed by qcPK1, which the
 * edit path loads first.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CarFix
{
    public partial class QC : Form
    {
        /// <summary>
        /// Fills the whole form from one carqc row, chosen by qcPK1 within the current fpCode, plus
        /// its linked reception row. If no QC row matches, nothing is filled after the clear. If
        /// the reception row is missing, the reception boxes are skipped but every QC field still
        /// loads. Any exception, such as a null column reaching Convert.ToInt64 or
        /// Convert.ToBoolean, stops loading at that field and is shown in a message box.
        /// </summary>
        private void GetInfo()
        {
            try
            {
                // FormClearBody runs before any query, so if loading stops early, the fields not
                // yet reached keep whatever this clear leaves in them.
                FormClearBody();
                DataTable DtQC = new DataTable();
                // Only row 0 is read. The filter on both fpCode and pk picks at most the one
                // record the caller asked for.
                DtQC = Public.DBManagement.MainAction.PublicSelect("select * from carqc where fpCode = " + Public.PublicVars.fpCode + " and pk= " + qcPK1);
                if (DtQC.Rows.Count < 1)
                {
                    
                }
                else
                {

                    DataTable DtReception = new DataTable();
                    // The reception key comes from the QC row's receptionPK column. The inner join
                    // to carModel turns modelPK into the description, returned as modelName. A
                    // reception whose modelPK has no carModel row therefore returns no rows, and
                    // the reception boxes stay empty.
                    DtReception = Public.DBManagement.MainAction.PublicSelect("select carreception.pCode,customerPK, carModel.description as modelName,shasiNo,motorNo,vin from carreception inner join carModel on carModel.pk = carreception.modelPK where carreception.fpCode = " + Public.PublicVars.fpCode + " and carreception.pk = " + DtQC.Rows[0]["receptionPK"].ToString());
                    if (DtReception.Rows.Count < 1)
                    {
                       
                    }
                    else
                    {
                        // The reception key is passed to the customer-request control before
                        // StartGetInfo is called, so that control loads the requests of this
                        // reception.
                        carfixCustomerRequest1.SetReceptionPK(Convert.ToInt64(DtQC.Rows[0]["receptionPK"]));
                        carfixCustomerRequest1.StartGetInfo();
                        // The Tag keeps the reception PK, which buttonX9 saves and
                        // GetReceptionInfo queries. The Text shows the readable pCode.
                        this.nTextBox1.Tag = DtQC.Rows[0]["receptionPK"].ToString();
                        this.nTextBox1.Text = DtReception.Rows[0]["pCode"].ToString();
                        this.textBox1.Text = DtReception.Rows[0]["modelName"].ToString();
                        this.textBox4.Text = Public.Class1.GetCustomerName(Convert.ToInt64(DtReception.Rows[0]["customerPK"]));
                        this.textBox2.Text = DtReception.Rows[0]["shasiNo"].ToString();
                        this.textBox3.Text = DtReception.Rows[0]["motorNo"].ToString();
                        this.textBox5.Text = DtReception.Rows[0]["vin"].ToString();
                    }


                    // Each user column is kept as text in a Tag and shown by name. buttonX9 reads
                    // the Tag back with Convert.ToInt64, so the Tag must stay a numeric key.
                    label19.Tag = DtQC.Rows[0]["QCManager"].ToString();
                    label19.Text = Public.Class1.GetUserName(Convert.ToInt64(DtQC.Rows[0]["QCManager"]));
                    label54.Tag = DtQC.Rows[0]["CallCustomerRespUser"].ToString();
                    label54.Text = Public.Class1.GetUserName(Convert.ToInt64(DtQC.Rows[0]["CallCustomerRespUser"]));

                    // An empty date column leaves the calendar untouched, so SetDate is never
                    // passed an empty string.
                    if (DtQC.Rows[0]["callCustomerDate"].ToString() != String.Empty)
                    {
                        calendar4.SetDate( DtQC.Rows[0]["callCustomerDate"].ToString());
                    }

                    // Stored times have the form "HH:MM". The part before the colon fills the hour
                    // box, so "09:30" gives "09" and "9:30" gives "9".
                    if (DtQC.Rows[0]["CallCustomerTime"].ToString().Length > 2)
                    {
                        maskedTextBox9.Text = DtQC.Rows[0]["CallCustomerTime"].ToString().Split(':')[0];
                    }
                    // The minutes follow the colon, so "09:30" gives "30" for the
                    // minute box.
                    if (DtQC.Rows[0]["CallCustomerTime"].ToString().Length > 3)
                    {
                        maskedTextBox8.Text = DtQC.Rows[0]["CallCustomerTime"].ToString().Split(':')[1];
                    }


                    // The handover-change date and time load the same way as the call date and
                    // time.
                    if (DtQC.Rows[0]["changeTahvilDate"].ToString() != String.Empty)
                    {
                        calendar5.SetDate(DtQC.Rows[0]["changeTahvilDate"].ToString());
                    }


                    // This uses the same colon split as the call time: "14:05" gives "14" to
                    // maskedTextBox10 and "05" to maskedTextBox7, the pair buttonX9 joins back
                    // together.
                    if (DtQC.Rows[0]["changeTahvilTime"].ToString().Length > 2)
                    {
                        maskedTextBox10.Text = DtQC.Rows[0]["changeTahvilTime"].ToString().Split(':')[0];
                    }
                    if (DtQC.Rows[0]["changeTahvilTime"].ToString().Length > 3)
                    {
                        maskedTextBox7.Text = DtQC.Rows[0]["changeTahvilTime"].ToString().Split(':')[1];
                    }

                    
                    // The caller user goes to textBox7, whose Tag buttonX9 saves as
                    // callCustomerCallerUser.
                    this.textBox7.Tag = DtQC.Rows[0]["callCustomerCallerUser"].ToString();
                    this.textBox7.Text = Public.Class1.GetUserName(Convert.ToInt64(DtQC.Rows[0]["callCustomerCallerUser"]));

                    // Flag columns pass through Convert.ToBoolean: a numeric 0 gives false and any
                    // other number true. buttonX9 writes these flags back as 1 or 0 with
                    // Convert.ToInt64(Checked).
                    checkBox1.Checked = Convert.ToBoolean(DtQC.Rows[0]["CallCustomerHomeTel"]);
                    checkBox2.Checked = Convert.ToBoolean(DtQC.Rows[0]["CallCustomerWorkTel"]);
                    checkBox3.Checked = Convert.ToBoolean(DtQC.Rows[0]["CallCustomerEmail"]);
                    checkBox4.Checked = Convert.ToBoolean(DtQC.Rows[0]["CallCustomerMobile"]);
                    textBox8.Text = DtQC.Rows[0]["callCustomerDescription"].ToString();

                    checkBox6.Checked = Convert.ToBoolean(DtQC.Rows[0]["peygiri"]);
                    textBox11.Text = DtQC.Rows[0]["peygiriPerson"].ToString();
                    // The follow-up date is skipped when empty, like the other dates.
                    if (DtQC.Rows[0]["peygiriDate"].ToString() != String.Empty)
                    {
                        calendar1.SetDate(DtQC.Rows[0]["peygiriDate"].ToString());
                    }

                    // The follow-up time is split at its colon into maskedTextBox2 for the hour
                    // and maskedTextBox1 for the minutes.
                    if (DtQC.Rows[0]["peygiriTime"].ToString().Length > 2)
                    {
                        maskedTextBox2.Text = DtQC.Rows[0]["peygiriTime"].ToString().Split(':')[0];
                    }
                    if (DtQC.Rows[0]["peygiriTime"].ToString().Length > 3)
                    {
                        maskedTextBox1.Text = DtQC.Rows[0]["peygiriTime"].ToString().Split(':')[1];
                    }

                    textBox9.Text = DtQC.Rows[0]["anotherWorks"].ToString();
                    textBox6.Text = DtQC.Rows[0]["anotherProducts"].ToString();
                    nTextBox5.Text = DtQC.Rows[0]["anotherPrice"].ToString();

                    checkBox5.Checked = Convert.ToBoolean(DtQC.Rows[0]["fixFirtsVisit"]);
                    textBox10.Text = DtQC.Rows[0]["fixFirtsVisitDescription"].ToString();

                    checkBox7.Checked = Convert.ToBoolean(DtQC.Rows[0]["cleanIN"]);
                    checkBox8.Checked = Convert.ToBoolean(DtQC.Rows[0]["cleanOut"]);

                    // checkBox9 and checkBox10 map to the farmanRookesh and seatRookesh columns.
                    // buttonX9 writes them back to the same columns.
                    checkBox9.Checked = Convert.ToBoolean(DtQC.Rows[0]["farmanRookesh"]);
                    checkBox10.Checked = Convert.ToBoolean(DtQC.Rows[0]["seatRookesh"]);

                    checkBox11.Checked = Convert.ToBoolean(DtQC.Rows[0]["setWatch"]);
                    checkBox12.Checked = Convert.ToBoolean(DtQC.Rows[0]["setRadio"]);
                    checkBox13.Checked = Convert.ToBoolean(DtQC.Rows[0]["setAyeneh"]);
                    checkBox14.Checked = Convert.ToBoolean(DtQC.Rows[0]["setSeat"]);

                    // The Quiz flag and the quizNo text load together. The save writes quizNo as
                    // trimmed text.
                    checkBox15.Checked = Convert.ToBoolean(DtQC.Rows[0]["Quiz"]);
                    textBox12.Text = DtQC.Rows[0]["quizNo"].ToString();

                    if (DtQC.Rows[0]["endDate"].ToString() != String.Empty)
                    {
                        calendar2.SetDate(DtQC.Rows[0]["endDate"].ToString());
                    }

                    // The end time is split into maskedTextBox4 for the hour and maskedTextBox3
                    // for the minutes.
                    if (DtQC.Rows[0]["endTime"].ToString().Length > 2)
                    {
                        maskedTextBox4.Text = DtQC.Rows[0]["endTime"].ToString().Split(':')[0];
                    }

                    if (DtQC.Rows[0]["endTime"].ToString().Length > 3)
                    {
                        maskedTextBox3.Text = DtQC.Rows[0]["endTime"].ToString().Split(':')[1];
                    }

                    textBox13.Text = DtQC.Rows[0]["tahvilParking"].ToString();
                    // The tahvil user follows the Tag and name pattern. buttonX5 is the picker
                    // that replaces it in QC_Activated.
                    label25.Tag = DtQC.Rows[0]["tahvilUser"].ToString();
                    label25.Text = Public.Class1.GetUserName(Convert.ToInt64(DtQC.Rows[0]["tahvilUser"]));

                    if (DtQC.Rows[0]["tahvilDate"].ToString() != String.Empty)
                    {
                        calendar3.SetDate(DtQC.Rows[0]["tahvilDate"].ToString());
                    }

                    // The tahvil time is split into maskedTextBox6 for the hour and maskedTextBox5
                    // for the minutes.
                    if (DtQC.Rows[0]["tahvilTime"].ToString().Length > 2)
                    {
                        maskedTextBox6.Text = DtQC.Rows[0]["tahvilTime"].ToString().Split(':')[0];
                    }

                    if (DtQC.Rows[0]["tahvilTime"].ToString().Length > 3)
                    {
                        maskedTextBox5.Text = DtQC.Rows[0]["tahvilTime"].ToString().Split(':')[1];
                    }
                    // The stored tahvilKarkard is shown as text. The save converts it back with
                    // Convert.ToInt64, so the box must hold a whole number.
                    nTextBox2.Text = DtQC.Rows[0]["tahvilKarkard"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown. The form is left partly filled up to the
                // field that failed.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the vehicle and customer boxes after a reception is chosen, using the PK
        /// already stored in nTextBox1.Tag. pCode is not queried because QC_Activated has already
        /// put the reception code in the box text. When no row matches, nothing changes, and Grid1
        /// is not refreshed either. Unlike GetInfo, this method has no try/catch, so errors reach
        /// the Activated handler.
        /// </summary>
        private void GetReceptionInfo()
        {
            DataTable DtReception = new DataTable();
            DtReception = Public.DBManagement.MainAction.PublicSelect("select customerPK, carModel.description as modelName,shasiNo,motorNo,vin from carreception inner join carModel on carModel.pk = carreception.modelPK where carreception.fpCode = " + Public.PublicVars.fpCode + " and carreception.pk = " + this.nTextBox1.Tag);
            if (DtReception.Rows.Count < 1)
            {

            }
            else
            {
                // The customer-request control is pointed at the chosen reception before it loads,
                // the same order GetInfo uses.
                carfixCustomerRequest1.SetReceptionPK(Convert.ToInt64(this.nTextBox1.Tag));
                carfixCustomerRequest1.StartGetInfo();

                this.textBox1.Text = DtReception.Rows[0]["modelName"].ToString();
                this.textBox4.Text = Public.Class1.GetCustomerName(Convert.ToInt64(DtReception.Rows[0]["customerPK"]));
                this.textBox2.Text = DtReception.Rows[0]["shasiNo"].ToString();
                this.textBox3.Text = DtReception.Rows[0]["motorNo"].ToString();
                this.textBox5.Text = DtReception.Rows[0]["vin"].ToString();
                // Grid1 is refreshed only after a reception row was found and the boxes were
                // filled.
                Grid1_Refresh();
            }
       } 

        /// <summary>
        /// Runs each time the form becomes active, including when a modal dialog opened from it
        /// closes. Each pending value is handled once and then reset to zero, so the next
        /// activation does not apply it again. The reception is handled first, then the QC record,
        /// then the user.
        /// </summary>
        private void QC_Activated(object sender, EventArgs e)
        {
            if (receptionPK > 0)
            {
                // The Tag receives the numeric key and the box shows receptionCode. receptionPK is
                // reset before GetReceptionInfo runs, which is fine because that method reads the
                // Tag, not the field.
                this.nTextBox1.Tag = receptionPK;
                nTextBox1.Text = receptionCode.ToString();
                receptionPK = 0;
                GetReceptionInfo();
            }

            if (qcPK != 0)
            {
                // Opening an existing record switches to edit mode and disables the reception
                // picker buttonX7, so this screen cannot move the record to another reception.
                status =  "edit";
                this.buttonX7.Enabled = false;
                
                // qcPK1 keeps the key after qcPK is reset. GetInfo queries by it, and the edit
                // UPDATE in buttonX9 uses it in its where clause. It must therefore be set before
                // GetInfo runs.
                qcPK1 = qcPK;
                GetInfo();
                qcPK = 0;
            }

            // The picker button that has focus decides which field gets the chosen user: buttonX6
            // sets label19 (QCManager), buttonX8 sets label54 (CallCustomerRespUser), buttonX1
            // sets textBox7 (the caller) and buttonX5 sets label25 (tahvilUser). If none of them
            // has focus, the user is dropped, because userPK is reset either way.
            if (userPK != 0)
            {
                if (buttonX6.Focused)
                {
               
                    label19.Tag = userPK;
                    label19.Text = Public.Class1.GetUserName(userPK);
                }
                if (buttonX8.Focused)
                {
           
                    label54.Tag = userPK;
                    label54.Text = Public.Class1.GetUserName(userPK);
                }
                if (buttonX1.Focused)
                {
           
                    textBox7.Tag = userPK;
                    textBox7.Text = Public.Class1.GetUserName(userPK);
                }
                if (buttonX5.Focused)
                {
                 
                    label25.Tag = userPK;
                    label25.Text = Public.Class1.GetUserName(userPK);
                }
                // Resetting userPK stops a later activation, for example after a message box, from
                // writing the same user into whichever picker has focus then.
                userPK = 0;
            }

           
        }

        /// <summary>
        /// Opens the reception list modally with "QC" as its argument. Any pending receptionPK is
        /// applied when this form is activated again.
        /// </summary>
        private void buttonX7_Click(object sender, EventArgs e)
        {
            ReceptionList f = new ReceptionList("QC");
            f.ShowDialog();

        }

        /// <summary>
        /// Starts a new record: status "new" makes buttonX9 insert, and buttonX7 is re-enabled
        /// after edit mode disabled it. FormClearAll runs after the flags are set.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            status =  "new";
            buttonX7.Enabled = true;
            FormClearAll();
        }

        /// <summary>
        /// Each of these text boxes turns yellow on Enter and back to white in its matching Leave
        /// handler, marking the box being typed in.
        /// </summary>
        private void textBox11_Enter(object sender, EventArgs e)
        {
            textBox11.BackColor = Color.Yellow;
        }

        private void textBox8_Enter(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.Yellow;
        }

        private void textBox9_Enter(object sender, EventArgs e)
        {
            textBox9.BackColor = Color.Yellow;
        }

        private void textBox6_Enter(object sender, EventArgs e)
        {
            textBox6.BackColor = Color.Yellow;
        }

        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.Yellow;
        }

        private void textBox12_Enter(object sender, EventArgs e)
        {
            textBox12.BackColor = Color.Yellow;
        }

        private void textBox10_Enter(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.Yellow;
        }

        private void textBox13_Enter(object sender, EventArgs e)
        {
            textBox13.BackColor = Color.Yellow;
        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The Leave handlers restore white for each box that the Enter handlers above turn yellow.
        /// </summary>
        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;
        }

        private void textBox13_Leave(object sender, EventArgs e)
        {
            textBox13.BackColor = Color.White;
        }

        private void textBox12_Leave(object sender, EventArgs e)
        {
            textBox12.BackColor = Color.White;
        }

        private void textBox10_Leave(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.White;
        }

        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.White;
        }

        private void textBox6_Leave(object sender, EventArgs e)
        {
            textBox6.BackColor = Color.White;
        }

        private void textBox9_Leave(object sender, EventArgs e)
        {
            textBox9.BackColor = Color.White;
        }

        private void textBox11_Leave(object sender, EventArgs e)
        {
            textBox11.BackColor = Color.White;
        }

        private void textBox8_Leave(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.White;
        }

        /// <summary>
        /// Pressing Enter moves focus along a fixed path: call date, call hour, call minutes, then
        /// the caller picker buttonX1.
        /// </summary>
        private void calendar4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox9.Focus();
            }
        }

        private void maskedTextBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox8.Focus();
            }
        }

        private void maskedTextBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonX1.Focus();
            }
        }

        /// <summary>
        /// The contact-method checkboxes go 1, 2, 3, 4, then on to the call description textBox8.
        /// </summary>
        private void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox2.Focus();
            }
        }

        private void checkBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox3.Focus();
            }
        }

        private void checkBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox4.Focus();
            }
        }

        private void checkBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox8.Focus();
            }
        }

        /// <summary>
        /// The follow-up group goes checkBox6, follow-up person, follow-up date, hour, then the
        /// minutes box maskedTextBox1.
        /// </summary>
        private void checkBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox11.Focus();
            }
        }

        private void textBox11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                calendar1.Focus();
            }
        }

        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox2.Focus();
            }
        }

        private void maskedTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox1.Focus();
            }
        }

        /// <summary>
        /// Price leads to the first-visit flag, and that flag leads to its description textBox10.
        /// </summary>
        private void nTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox5.Focus();
            }
        }

        private void checkBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox10.Focus();
            }
        }

        /// <summary>
        /// The cleaning and setting checks follow the order 7, 8, 10, 9, 12, 11, 14, 13, then 15.
        /// This is not numeric order, so a new checkbox must be linked at the right spot.
        /// </summary>
        private void checkBox7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox8.Focus();
            }
        }

        private void checkBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox10.Focus();
            }
        }

        private void checkBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox9.Focus();
            }
        }

        private void checkBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox12.Focus();
            }
        }

        private void checkBox12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox11.Focus();
            }
        }

        private void checkBox11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox14.Focus();
            }
        }

        private void checkBox14_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox13.Focus();
            }
        }

        private void checkBox13_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox15.Focus();
            }
        }

        /// <summary>
        /// The quiz flag goes on to the quiz number, the end date, hour and minutes, the parking
        /// box, then the tahvil user picker buttonX5.
        /// </summary>
        private void checkBox15_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox12.Focus();
            }
        }

        private void textBox12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                calendar2.Focus();
            }
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox4.Focus();
            }
        }

        private void maskedTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox3.Focus();
            }
        }

        private void maskedTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox13.Focus();
            }
        }

        private void textBox13_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonX5.Focus();
            }
        }

        /// <summary>
        /// The tahvil date goes to its hour and minutes, then to nTextBox2.
        /// </summary>
        private void calendar3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox6.Focus();
            }
            
        }

        private void maskedTextBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                maskedTextBox5.Focus();
            }
        }

        private void maskedTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                nTextBox2.Focus();
            }
        }

        /// <summary>
        /// Saves the form. A reception must be chosen first. With status "new" it fills the shared
        /// CarQC object and inserts a row; with "edit" it builds one UPDATE for the row GetInfo
        /// loaded. Each path checks its own access right. Any other status passes the reception
        /// check and then does nothing.
        /// </summary>
        private void buttonX9_Click(object sender, EventArgs e)
        {
            if (this.nTextBox1.Tag == string.Empty || this.nTextBox1.Tag == null)
            {
                MessageBox.Show("سند پذیرش انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            if (status == "new")
            {
                if (Public.Class1.HasAccessIUD("carfixqcnew"))
                {
                    // Reset comes first so values left on the shared CarQC object by an earlier
                    // save do not carry into this insert.
                    Public.DBManagement.MainDB.CarQC.Reset();
                    Public.DBManagement.MainDB.CarQC.CarQC_anotherPrice = Convert.ToDouble(nTextBox5.SimpleText);
                    Public.DBManagement.MainDB.CarQC.CarQC_anotherProducts = textBox6.Text.Trim();
                    Public.DBManagement.MainDB.CarQC.CarQC_anotherWorks = textBox9.Text.Trim();
                    // A user field with no user chosen is saved as 0 instead of being converted
                    // from its Tag.
                    if (this.textBox7.Tag == string.Empty || this.textBox7.Tag == null)
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_callCustomerCallerUser = 0;
                    }
                    else
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_callCustomerCallerUser = Convert.ToInt64(textBox7.Tag);
                    }
                    Public.DBManagement.MainDB.CarQC.CarQC_callCustomerDate = calendar4.GetDate();
                    Public.DBManagement.MainDB.CarQC.CarQC_callCustomerDescription = textBox8.Text.Trim();
                    // Convert.ToInt64 on a bool gives 1 for checked and 0 for unchecked, the
                    // numbers GetInfo turns back into checkbox states.
                    Public.DBManagement.MainDB.CarQC.CarQC_callCustomerEmail = Convert.ToInt64(checkBox3.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_CallCustomerHomeTel = Convert.ToInt64(checkBox1.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_callCustomerMobile = Convert.ToInt64(checkBox4.Checked);
                    if (this.label54.Tag == string.Empty || this.label54.Tag == null)
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_CallCustomerRespUser = 0;
                    }
                    else
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_CallCustomerRespUser = Convert.ToInt64(label54.Tag);
                    }
                    
                    // The hour and minute boxes are joined with a colon, so "09" and "30" give
                    // "09:30", the form GetInfo splits back apart.
                    Public.DBManagement.MainDB.CarQC.CarQC_CallCustomerTime = maskedTextBox9.Text + ":" + maskedTextBox8.Text.Trim();
                    Public.DBManagement.MainDB.CarQC.CarQC_callCustomerWorkTel = Convert.ToInt64(checkBox2.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_cleanIN = Convert.ToInt64(checkBox7.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_cleanOut = Convert.ToInt64(checkBox8.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_changeTahvilDate = calendar5.GetDate();
                    Public.DBManagement.MainDB.CarQC.CarQC_changeTahvilTime = maskedTextBox10.Text.Trim() + ":" + maskedTextBox7.Text.Trim();
                    Public.DBManagement.MainDB.CarQC.CarQC_endDate = calendar2.GetDate();
                    Public.DBManagement.MainDB.CarQC.CarQC_endTime = maskedTextBox4.Text.Trim() + ":" + maskedTextBox3.Text.Trim();
                    Public.DBManagement.MainDB.CarQC.CarQC_farmanRookesh = Convert.ToInt64(checkBox9.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_fixFirtsVisit = Convert.ToInt64(checkBox5.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_fixFirtsVisitDescription = textBox10.Text.Trim();
                    // fpCode is set on the record so the later fpCode-filtered queries in GetInfo
                    // and the UPDATE can find it.
                    Public.DBManagement.MainDB.CarQC.CarQC_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.CarQC.CarQC_Peygiri = Convert.ToInt64(checkBox6.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_peygiriDate = calendar1.GetDate();
                    Public.DBManagement.MainDB.CarQC.CarQC_peygiriPerson = textBox11.Text.Trim();
                    Public.DBManagement.MainDB.CarQC.CarQC_peygiriTime = maskedTextBox2.Text.Trim() + ":" + maskedTextBox1.Text.Trim();
                    if (this.label19.Tag == string.Empty || this.label19.Tag == null)
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_QCManager = 0;
                    }
                    else
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_QCManager = Convert.ToInt64(label19.Tag);
                    }
                    Public.DBManagement.MainDB.CarQC.CarQC_Quiz = Convert.ToInt64(checkBox15.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_quizNo = textBox12.Text.Trim();
                    // The reception key comes from nTextBox1.Tag, which the check at the top of
                    // the method requires.
                    Public.DBManagement.MainDB.CarQC.CarQC_receptionPK = Convert.ToInt64(this.nTextBox1.Tag);
                    Public.DBManagement.MainDB.CarQC.CarQC_seatRookesh = Convert.ToInt64(checkBox10.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_setAyeneh = Convert.ToInt64(checkBox13.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_setRadio = Convert.ToInt64(checkBox12.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_setSeat = Convert.ToInt64(checkBox14.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_setWatch = Convert.ToInt64(checkBox11.Checked);
                    Public.DBManagement.MainDB.CarQC.CarQC_tahvilDate = calendar3.GetDate();
                    Public.DBManagement.MainDB.CarQC.CarQC_tahvilKarkard = Convert.ToInt64(nTextBox2.SimpleText);
                    Public.DBManagement.MainDB.CarQC.CarQC_tahvilParking = textBox13.Text.Trim();
                    Public.DBManagement.MainDB.CarQC.CarQC_tahvilTime = maskedTextBox6.Text.Trim() + ":" + maskedTextBox5.Text.Trim();
                    if (this.label25.Tag == string.Empty || this.label25.Tag == null)
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_tahvilUser = 0;
                    }
                    else
                    {
                        Public.DBManagement.MainDB.CarQC.CarQC_tahvilUser = Convert.ToInt64(label25.Tag);
                    }

                    // The insert gets the connection string explicitly, then the form is cleared
                    // so the next entry starts empty.
                    Public.DBManagement.MainDB.CarQC.Insert(Public.PublicVars.publicConString);
                    FormClearAll();
                    // Clearing status after the insert stops the "edit" branch below from running
                    // in the same click. A second click saves nothing until a new record or an
                    // edit is started again.
                    status = string.Empty;
                    Public.Class1.SuccessMessage();
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }


            if (status == "edit")
            {

                // Editing needs the separate "carfixqcedit" right. Without it, a message is shown
                // and the row is not changed.
                if (Public.Class1.HasAccessIUD("carfixqcedit"))
                {
                    // Text values have each single quote doubled, through Replace or SqlText, so
                    // "it's" becomes "it''s" inside the quoted literal. Numbers and flags go in
                    // unquoted. The where clause limits the update to qcPK1 within the current
                    // fpCode.
                    Public.DBManagement.MainAction.PublicIUD(
                    "update carQC set anotherPrice = " + Convert.ToDouble(nTextBox5.SimpleText) + 
                    ",anotherProducts = '" +textBox6.Text.Trim().Replace("'", "''")+ "',anotherWorks = '"+ textBox9.Text.Trim().Replace("'", "''")+ "'," +
                    "callCustomerCallerUser = " + Convert.ToInt64(textBox7.Tag)+ 
                    ",callCustomerDate = '" + SqlText(calendar4.GetDate()) + "',callCustomerDescription = '"+ textBox8.Text.Trim().Replace("'", "''")+
                    "',callCustomerEmail = " +Convert.ToInt64(checkBox3.Checked)+ 
                    ",CallCustomerHomeTel = " + Convert.ToInt64(checkBox1.Checked)+
                    ",callCustomerMobile = " +Convert.ToInt64(checkBox4.Checked)+ 
                    ",CallCustomerRespUser = "+Convert.ToInt64(label54.Tag)+
                    ",CallCustomerTime = '" + SqlText(maskedTextBox9.Text + ":" + maskedTextBox8.Text.Trim()) +
                    "',callCustomerWorkTel = " +Convert.ToInt64(checkBox2.Checked)+
                    ",cleanIN = " +Convert.ToInt64(checkBox7.Checked)+   
                    ",cleanOut = " +Convert.ToInt64(checkBox8.Checked)+        
                    ",changeTahvilDate = '" + SqlText(calendar5.GetDate()) + "',endDate = '" + SqlText(calendar2.GetDate()) + 
                    "',changeTahvilTime  = '" + SqlText(maskedTextBox10.Text.Trim() + ":" + maskedTextBox7.Text.Trim()) +
                    "',endTime  = '" + SqlText(maskedTextBox4.Text.Trim() + ":" + maskedTextBox3.Text.Trim()) + 
                    "',farmanRookesh = " + Convert.ToInt64(checkBox9.Checked) + 
                    ",fixFirtsVisit = " + Convert.ToInt64(checkBox5.Checked) +
                    ",fixFirtsVisitDescription = '" + textBox10.Text.Trim().Replace("'", "''") + 
                    "',Peygiri = " + Convert.ToInt64(checkBox6.Checked) +
                    ",peygiriDate = '" + SqlText(calendar1.GetDate()) + "',peygiriPerson = '" + textBox11.Text.Trim().Replace("'", "''") +
                    "',peygiriTime = '" + SqlText(maskedTextBox2.Text.Trim() + ":" + maskedTextBox1.Text.Trim()) + 
                    "',QCManager = " + Convert.ToInt64(label19.Tag) + ",Quiz = " + Convert.ToInt64(checkBox15.Checked) +
                    ",quizNo = '" + textBox12.Text.Trim().Replace("'", "''") + "',receptionPK = " + Convert.ToInt64(this.nTextBox1.Tag) +
                    ",seatRookesh = " + Convert.ToInt64(checkBox10.Checked) + ",setAyeneh = " + Convert.ToInt64(checkBox13.Checked) +
                    ",setRadio = " + Convert.ToInt64(checkBox12.Checked) + ",setSeat = " + Convert.ToInt64(checkBox14.Checked) +
                    ",setWatch = " + Convert.ToInt64(checkBox11.Checked) + ",tahvilDate = '" + SqlText(calendar3.GetDate()) + "',tahvilKarkard = " +
                    Convert.ToInt64(nTextBox2.SimpleText) + ",tahvilParking = '" + textBox13.Text.Trim().Replace("'", "''") + "',tahvilTime = '" +
                    SqlText(maskedTextBox6.Text.Trim() + ":" + maskedTextBox5.Text.Trim()) + "',tahvilUser = " + Convert.ToInt64(label25.Tag) +
                    " where fpCode = " + Public.PublicVars.fpCode + " and pk = " + qcPK1
                    );

                    // Like the insert path, this clears the form and status, so a further edit
                    // needs the record loaded again.
                    FormClearAll();
                    status = string.Empty;
                    Public.Class1.SuccessMessage();
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Turns any value into text for a quoted SQL literal, doubling every single quote: "a'b"
        /// becomes "a''b". A null value gives an empty string through Convert.ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// The three user pickers open the same list with "QC". QC_Activated decides the target
        /// field by which button still has focus.
        /// </summary>
        private void buttonX6_Click(object sender, EventArgs e)
        {
            UserManagement.UsersList f = new UserManagement.UsersList("QC");
            f.ShowDialog();
        }

        /// <summary>
        /// This picker fills label54 (CallCustomerRespUser) when the form is activated again.
        /// </summary>
        private void buttonX8_Click(object sender, EventArgs e)
        {
            UserManagement.UsersList f = new UserManagement.UsersList("QC");
            f.ShowDialog();
        }

        /// <summary>
        /// This picker fills textBox7, the caller. Enter on maskedTextBox8 moves focus here.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            UserManagement.UsersList f = new UserManagement.UsersList("QC");
            f.ShowDialog();
        }
    }
}
