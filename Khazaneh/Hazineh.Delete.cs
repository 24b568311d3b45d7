/*
 * Deletes expense records and drives the keyboard, focus and selection behaviour of the expense
 * entry form. The delete handler acts either on grid1's current row or on every row whose "tik"
 * checkbox is set. For each record it writes a user-history entry, removes the linked accounting
 * entries through SodooreAsnad, deletes the hazineh row, and then reloads grid1. The other
 * handlers move focus between fields on Enter or arrow keys, keep descriptionLbl in step with the
 * selection in grid2 and grid3, and let the two radio buttons switch between grid3 and buttonX5.
 * Form fields such as status, dPK, price, description, fishNo, oldBankPK and oldSandoqPK carry
 * state between these handlers; Hazineh_Activated reads several of them each time the form is
 * activated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Public;
using DBManagement = Public.DBManagement;
using Public.DBManagement;

namespace Khazaneh
{
    public partial class Hazineh : Form
    {
        /// <summary>
        /// Deletes expense records, reached by the toolbar button or by Ctrl+D in Hazineh_KeyDown.
        /// If no row is ticked it deletes grid1's current row; otherwise it deletes every ticked
        /// row. Each record may ask a second question when a payment is attached. grid1 is reloaded
        /// only after the first confirmation is accepted.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // While status is "new", the handler does nothing and shows no message.
                if (status != "new")
                {
                    // Users without the "hazinehDel" permission get the notice in the else branch
                    // and nothing is deleted.
                    if (Public.Class1.HasAccessIUD("hazinehDel"))
                    {
                        int count = 0;
                        bool tik = false;
                        // This loop only finds out whether any row is ticked, stopping at the
                        // first one; the next loop counts every ticked row.
                        for (int i = 0; i < grid1.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid1["tik", i].Value))
                            {
                                tik = true;
                                break;
                            }
                        }
                        for (int i = 0; i < grid1.Rows.Count; i++)
                        {
                            if (Convert.ToBoolean(grid1["tik", i].Value))
                            {
                                count += 1;
                            }
                        }
                        // With no ticks the current row is the target, so the prompt reports 1.
                        // Example: rows 0 and 3 ticked gives tik true and count 2; no ticks gives
                        // tik false and count 1.
                        if (!tik)
                        {
                            count = 1;
                        }
                        if (MessageBox.Show("کاربر گرامی ، آیا مطمئن هستید که می خواهید تعداد  " + count + " سند را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            DataTable dt = new DataTable();

                            if (!tik)
                            {
                                // pardakhtPK is read again from the database, not taken from the
                                // grid. If no hazineh row matches this fpCode and pk, Rows[0]
                                // throws and the outer catch shows the message.
                                dt = Public.DBManagement.MainAction.PublicSelect("select pardakhtPK from hazineh where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value));
                                // A positive pardakhtPK means a payment is linked to this expense.
                                // The user is asked again, and answering No leaves this record
                                // untouched.
                                if (Convert.ToInt64(dt.Rows[0]["pardakhtPK"]) > 0)
                                {
                                 
                                    if (MessageBox.Show("برای این هزینه ، چک پرداخت شده است ، آیا مطمئن هستید که می خواهید این هزینه را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        // The shared UsersHistory object is reset, filled and
                                        // inserted in this order. Insert has to come after every
                                        // field is set, because it writes whatever the object
                                        // holds at that moment.
                                        DBManagement.MainDB.UsersHistory.Reset();
                                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                        // The history text is built from grid2's current row and
                                        // the editor text boxes, not from the grid1 row being
                                        // deleted, so it records whatever the editor shows at that
                                        // moment.
                                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف هزینه  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " (" + nTextBox4.Text + ") به مبلغ " + nTextBox1.Text + " | شماره فیش : " + nTextBox5.SimpleText + " | تاریخ : " + calendar1.GetDate();
                                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "hazineh";
                                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                        // Removal runs in this order: history first, then the
                                        // linked entries through DeleteShenavar and Delete, then
                                        // the hazineh row itself. If a later call throws, the
                                        // earlier ones have already taken effect; the catch only
                                        // shows the message.
                                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 37, PublicVars.fpCode);
                                        Public.SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 37, PublicVars.fpCode);
                                        Public.DBManagement.MainAction.PublicIUD("delete from hazineh where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value));
                                    }
                                }
                                else
                                {
                                    // No payment is linked, so the same steps run without the
                                    // second prompt.
                                    DBManagement.MainDB.UsersHistory.Reset();
                                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                    DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف هزینه  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " (" + nTextBox4.Text + ") به مبلغ " + nTextBox1.Text + " | شماره فیش : " + nTextBox5.SimpleText + " | تاریخ : " + calendar1.GetDate();
                                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "hazineh";
                                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 37, PublicVars.fpCode);
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 37, PublicVars.fpCode);
                                    Public.DBManagement.MainAction.PublicIUD("delete from hazineh where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value));
                                }
                            }
                            else
                            {
                                // Every ticked row is handled on its own: it gets its own
                                // pardakhtPK lookup and, when a payment is linked, its own prompt.
                                // Declining one row does not stop the loop.
                                for (int i = 0; i < grid1.Rows.Count; i++)
                                {
                                    if (Convert.ToBoolean(grid1["tik", i].Value))
                                    {
                                        dt = Public.DBManagement.MainAction.PublicSelect("select pardakhtPK from hazineh where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", i].Value));
                                        if (Convert.ToInt64(dt.Rows[0]["pardakhtPK"]) > 0)
                                        {
                                            if (MessageBox.Show("برای این هزینه ، چک پرداخت شده است ، آیا مطمئن هستید که می خواهید این هزینه را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                                            {
                                                DBManagement.MainDB.UsersHistory.Reset();
                                                DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                                // In the ticked path the history text comes from
                                                // grid1's own fishCode1, date1 and description1
                                                // cells of row i, and the source is recorded as
                                                // "daramad".
                                                DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف درآمد فیش شماره " + grid1["fishCode1", i].Value + " تاریخ " + grid1["date1", i].Value + " شرح " + grid1["description1", i].Value;
                                                DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                                DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                                DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                                DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                                DBManagement.MainDB.UsersHistory.UsersHistory_source = "daramad";
                                                DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                                // Row i's pk1 value is passed to each of the three
                                                // removal calls, so every ticked row is removed by
                                                // its own key.
                                                Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", i].Value), 37, PublicVars.fpCode);
                                                Public.SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", i].Value), 37, PublicVars.fpCode);
                                                Public.DBManagement.MainAction.PublicIUD("delete from hazineh where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", i].Value));
                                            }
                                        }
                                        else
                                        {
                                            DBManagement.MainDB.UsersHistory.Reset();
                                            DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                            DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف درآمد فیش شماره " + grid1["fishCode1", i].Value + " تاریخ " + grid1["date1", i].Value + " شرح " + grid1["description1", i].Value;
                                            DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                            DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                            DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                            DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                            DBManagement.MainDB.UsersHistory.UsersHistory_source = "daramad";
                                            DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);

                                            Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", i].Value), 37, PublicVars.fpCode);
                                            Public.SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", i].Value), 37, PublicVars.fpCode);
                                            Public.DBManagement.MainAction.PublicIUD("delete from hazineh where fpCode = " + Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", i].Value));
                                        }
                                    }
                                }
                            }
                               
                            // grid1 is reloaded whenever the first prompt was accepted, even if
                            // every per-record prompt was declined, so ticks and the current row
                            // are rebuilt from the database.
                            grid1_Refresh();
                        }
                    }
                    else
                    {
                        MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception es)
            {
                // Any exception from the database calls or grid access ends up here. Steps that
                // finished before the failure stay done.
                MessageBox.Show(es.Message);
            }
        }

        /// <summary>
        /// The field is highlighted yellow while it has focus, and nTextBox4_Leave turns it back to
        /// white.
        /// </summary>
        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.Yellow;
        }

        private void nTextBox4_Leave(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.White;
        }

        /// <summary>
        /// Enter moves on to nTextBox1, the next field in the entry order.
        /// </summary>
        private void nTextBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                nTextBox1.Focus();
            }
        }

        /// <summary>
        /// Up goes back to nTextBox5 and Down goes forward to nTextBox1, so the arrow keys walk the
        /// same field order as Enter.
        /// </summary>
        private void nTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                nTextBox5.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                nTextBox1.Focus();
            }
        }

        /// <summary>
        /// Insert fires buttonX2's click; Enter continues to calendar1.
        /// </summary>
        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert)
            {
                buttonX2.PerformClick();
            }

            if (e.KeyCode == Keys.Enter)
            {
                calendar1.Focus();
            }


        }

      
        /// <summary>
        /// Enter moves from the date to grid2, the next step in the entry order.
        /// </summary>
        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                grid2.Focus();
            }
        }

        /// <summary>
        /// Left and Right move focus to the neighbouring controls. Enter fixes the current row of
        /// grid3 and then moves to nTextBox5.
        /// </summary>
        private void grid3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right)
            {
                grid2.Focus();
            }
            if (e.KeyCode == Keys.Left)
            {
                nTextBox5.Focus();
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // On row 0, firstLine2 is set so that grid3_KeyPress puts the cursor back on
                    // row 0. On the last row nothing changes. On any other row the current cell
                    // steps back one row; for example, row 4 becomes row 3.
                    if (grid3.CurrentCell.RowIndex == 0)
                    {
                        firstLine2 = true;
                        grid3.CurrentCell = grid3["name3", 0];
                    }
                    else if (grid3.CurrentCell.RowIndex == grid3.Rows.Count - 1)
                    {
                    }
                    else
                    {
                        grid3.CurrentCell = grid3["name3", grid3.CurrentCell.RowIndex - 1];
                    }

                    nTextBox5.Focus();
                }
            }
            
        }

        /// <summary>
        /// Runs on each activation and takes values that other code has left in the form's fields.
        /// Pardakht.source is cleared first, then description, price, dPK and fishNo are applied in
        /// that order.
        /// </summary>
        private void Hazineh_Activated(object sender, EventArgs e)
        {
            Pardakht.source = string.Empty;
           
            if (description != null)
            {
                if (description != string.Empty)
                {
                    // The description is copied into nTextBox4 only when it differs from grid2's
                    // current name. The comparison ignores case, and the grid value is trimmed
                    // first.
                    if (description.ToLower() == grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString().Trim().ToLower())
                    {
                     
                    }
                    else
                    {
                        nTextBox4.Text = description;
                    }
                }
            }

            // A positive price fills the amount, then clicks buttonX1 and afterwards
            // toolStripButton3. The clicks run in that order and use the amount just entered.
            if (price > 0)
            {
                nTextBox1.Text = price.ToString();
                buttonX1.PerformClick();
                toolStripButton3.PerformClick();
            }

            // A positive dPK selects the grid1 row with that pk1, puts the form in edit mode and
            // loads the row. dPK is then set to 0 so this happens once per value.
            if (dPK > 0)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (dPK == Convert.ToInt64(grid1["pk1", i].Value))
                    {
                        // If no row matches dPK, the current cell stays where it was, and GetInfo
                        // still loads that row.
                        grid1.CurrentCell = grid1[0, i];
                        break;
                    }
                }
                status = "edit";
                grid1.Focus();
                GetInfo();
                dPK = 0;

                Hesabdari.TarazSys.Daftar.refresh = true;
            }


            if (fishNo != null)
            {
                if (fishNo != string.Empty)
                {
                    // The slip number is copied into nTextBox5 once and then cleared, so later
                    // activations leave the field alone.
                    nTextBox5.Text = fishNo;
                    fishNo = string.Empty;
                }
            }

        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
           
           
        }

        /// <summary>
        /// Clicking grid1 switches to edit mode and loads the clicked record into the editor
        /// through GetInfo.
        /// </summary>
        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            status = "edit";
            GetInfo();
        }

        /// <summary>
        /// Every key is passed to CallHotWideKey first, then the form's own shortcuts are checked:
        /// Insert, Ctrl+D (delete), Escape (exit, with No as the default button), F7 and F2.
        /// </summary>
        private void Hazineh_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            if (e.KeyCode == Keys.Insert)
            {
                toolStripButton3.PerformClick();
            }
            if (e.KeyCode == Keys.D && e.Control)
            {
                toolStripButton2.PerformClick();
            }
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "تائیدیه خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    Close();
                }
            }

            
            
            if (e.KeyCode == Keys.F7)
            {
                buttonX4.PerformClick();
            }

            if (e.KeyCode == Keys.F2)
            {
                buttonX1.PerformClick();
            }
        }

        /// <summary>
        /// Opens quick code creation with the default account codes for this fiscal period, then
        /// reloads the expense list so new codes show. Without a hazinehDefCodes row for fpCode,
        /// Rows[0] throws and the message is shown to the user.
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();

                dt = Public.DBManagement.MainAction.PublicSelect("select * from hazinehDefCodes where fpCode = " + Public.PublicVars.fpCode);

                // Only the first hazinehDefCodes row is used. Its kol, moeen and Tafsili1 to
                // Tafsili4 values seed the quick code creation dialog.
                Public.CreateCodesQuick asnadForm = new Public.CreateCodesQuick("hazineh", Convert.ToInt64(dt.Rows[0]["kol"]), Convert.ToInt64(dt.Rows[0]["moeen"]), Convert.ToInt64(dt.Rows[0]["Tafsili1"]), Convert.ToInt64(dt.Rows[0]["Tafsili2"]), Convert.ToInt64(dt.Rows[0]["Tafsili3"]), Convert.ToInt64(dt.Rows[0]["Tafsili4"]));
                asnadForm.ShowDialog();

                // The list is reloaded only after the modal dialog closes, so codes created there
                // show at once.
                GetHazineh();
            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message);
            }
        }

        private void grid2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Down moves from nTextBox3 into grid2.
        /// </summary>
        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid2.Focus();
            }
        }

        /// <summary>
        /// firstLine is a one-shot flag. The first Enter in grid2 puts the cursor on row 0 and
        /// clears the flag, and later Enters are left alone.
        /// </summary>
        private void grid2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                if (firstLine)
                {
                    grid2.CurrentCell = grid2["name2", 0];
                    firstLine = false;
                }
            }
        }

        /// <summary>
        /// The handler runs on KeyUp, after the arrow key has already moved the current cell, so
        /// the label shows the newly selected name.
        /// </summary>
        private void grid2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                descriptionLbl.Text = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
               
            }
        }

        /// <summary>
        /// Opens the payment form for this expense. Selecting radioButton1 first disables grid3
        /// through radioButton1_CheckedChanged. A date outside the fiscal period returns focus to
        /// the calendar and opens nothing.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
        

            radioButton1.Checked = true;

            if (!Public.Class1.IsDateInFPRange(calendar1.GetDate(), PublicVars.fpCode))
            {
                calendar1.Focus();
                return;
            }


            string[] tableName = new string[1];
            tableName[0] = "hazineh";


            // The static Pardakht fields are set after the form is built but before ShowDialog, so
            // they are in place when it opens. In edit mode the existing payment list key
            // pardakhPK1 is passed and customerPK is zeroed.
            if (status == "edit")
            {
                Pardakht pardakhtForm = new Pardakht(0, tableName);
                Pardakht.source = "hazineh";
                Pardakht.pardakhtListPK = pardakhPK1;

                Pardakht.customerPK = 0;
                Pardakht.customerName = string.Empty;
                pardakhtForm.ShowDialog();

            }
            if (status == "new")
            {
                Pardakht pardakhtForm = new Pardakht(0, tableName);
                // Example: a grid2 name "Rent" with nTextBox4 " May " gives "Rent May". With an
                // empty nTextBox4 the result is just "Rent".
                Pardakht.description = (grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString() + " " + nTextBox4.Text.Trim()).Trim();
                Pardakht.source = "hazineh";
                Pardakht.customerName = string.Empty;
                pardakhtForm.ShowDialog();

            }

        }

        /// <summary>
        /// Entering grid3 selects radioButton2, which enables grid3 and disables buttonX5.
        /// </summary>
        private void grid3_Enter(object sender, EventArgs e)
        {
            radioButton2.Checked = true;
        }

        /// <summary>
        /// When PrevDateUsers has no row for this fpCode, the calendar stays enabled. Otherwise the
        /// date is cleared if UsrtCanModifyPreviousDate refuses it for the current user; the date
        /// is converted with ConvertShamsiDateToMiladiDate before the check.
        /// </summary>
        private void calendar1_Leave(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);

            if (dt.Rows.Count == 0)
            {
                calendar1.Enabled = true;
            }
            else
            {
                if (!Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate()), PublicVars.userPK))
                {
                    calendar1.ClearDate();
                }
            }
        }

        /// <summary>
        /// firstLine2 is a one-shot flag. It is set by grid3_KeyDown on row 0, and the next Enter
        /// puts the cursor back on row 0 and clears it.
        /// </summary>
        private void grid3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                if (firstLine2)
                {
                    grid3.CurrentCell = grid3["name3", 0];
                    firstLine2 = false;
                }
            }
        }
          
        /// <summary>
        /// This handler and radioButton2_CheckedChanged keep grid3 and buttonX5 mutually exclusive:
        /// one is enabled exactly when the other is disabled.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                grid3.Enabled = false;
                buttonX5.Enabled = true;
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
            {
                grid3.Enabled = true;
                buttonX5.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors the grid2 KeyUp handler, so a mouse selection also refreshes the label.
        /// </summary>
        private void grid2_MouseClick(object sender, MouseEventArgs e)
        {
            descriptionLbl.Text = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
        }

        private void grid3_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                descriptionLbl.Text = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();

            }
        }

        private void grid3_MouseClick(object sender, MouseEventArgs e)
        {
            descriptionLbl.Text = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
        }

        /// <summary>
        /// Updates tShenavar1's manual entries to match the grid3 row just entered. This relies on
        /// grid3_RowLeave having stored the previous row's key in oldBankPK or oldSandoqPK, because
        /// DataGridView raises RowLeave before RowEnter. Example: moving from bank row 5 to bank
        /// row 8 unsets ["bank","5"] and then sets ["bank","8"].
        /// </summary>
        private void grid3_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (grid3["type3", e.RowIndex].Tag.ToString() == "bank")
                {


                    string[] param1 = new string[2];
                    param1[0] = "bank";
                    param1[1] = oldBankPK.ToString();
                    List<string[]> list = new List<string[]>();
                    list.Add(param1);
                    tShenavar1.UnSetManual(list);


                    string[] param = new string[2];
                    param[0] = "bank";
                    param[1] = grid3["pk3", e.RowIndex].Value.ToString();
                    List<string[]> list2 = new List<string[]>();
                    list2.Add(param);
                    tShenavar1.SetManual(list2);
                }
                else
                {
                    string[] param1 = new string[2];
                    param1[0] = "bank";
                    param1[1] = oldBankPK.ToString();
                    List<string[]> list = new List<string[]>();
                    list.Add(param1);
                    tShenavar1.UnSetManual(list);

                }

                if (grid3["type3", e.RowIndex].Tag.ToString() == "sandoq")
                {
                    string[] param1 = new string[2];
                    param1[0] = "sandoq";
                    param1[1] = oldSandoqPK.ToString();
                    List<string[]> list = new List<string[]>();
                    list.Add(param1);
                    tShenavar1.UnSetManual(list);

                    string[] param = new string[2];
                    param[0] = "sandoq";
                    param[1] = grid3["pk3", e.RowIndex].Value.ToString();
                    List<string[]> list2 = new List<string[]>();
                    list2.Add(param);
                    tShenavar1.SetManual(list2);
                }
                else
                {
                    string[] param1 = new string[2];
                    param1[0] = "sandoq";
                    param1[1] = oldSandoqPK.ToString();
                    List<string[]> list = new List<string[]>();
                    list.Add(param1);
                    tShenavar1.UnSetManual(list);

                }

            }
            catch 
            {
            }
        }

        /// <summary>
        /// Remembers the leaving row's key by its type, so the next RowEnter can unset it from
        /// tShenavar1.
        /// </summary>
        private void grid3_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (grid3["type3", e.RowIndex].Tag.ToString() == "bank")
            {
                oldBankPK = Convert.ToInt64(grid3["pk3", e.RowIndex].Value);

            }
            if (grid3["type3", e.RowIndex].Tag.ToString() == "sandoq")
            {
                oldSandoqPK = Convert.ToInt64(grid3["pk3", e.RowIndex].Value);
            }
             
        }

        /// <summary>
        /// Above 1024 pixels wide the columns fill the grid. At or below that width they keep their
        /// own widths.
        /// </summary>
        private void Hazineh_Resize(object sender, EventArgs e)
        {
            if (this.Width > 1024)
            {
                grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            }
            else
            {
                grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            }
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        
        }

        /// <summary>
        /// Printing happens only after time has been set; while it is empty the button does
        /// nothing.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (time != string.Empty)
            {
                this.PrintA5(false, time);
            }
        }

        /// <summary>
        /// Space toggles the tik checkbox on the current row and then moves the cursor. On the last
        /// row it goes to column 2 of the same row; on any other row it goes to column 1 of the
        /// next row. Row and page movement keys load the new row into the editor in edit mode.
        /// </summary>
        private void grid1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid1.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(grid1["tik", grid1.CurrentCell.RowIndex].Value))
                        {
                            grid1["tik", grid1.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            grid1["tik", grid1.CurrentCell.RowIndex].Value = false;
                        }

                        // Errors from setting the current cell, for example a hidden column, are
                        // swallowed so the tick change stays.
                        try
                        {
                            if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                            {
                                grid1.CurrentCell = grid1[2, grid1.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid1.CurrentCell = grid1[1, grid1.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch 
                        {
                        }
                    }
                }
                catch (Exception es)
                {
                    MessageBox.Show(es.Message);
                }
            }

            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Next || e.KeyCode == Keys.Prior)
            {
                status = "edit";
                GetInfo();
            }

         
        }

        private void grid1_KeyPress(object sender, KeyPressEventArgs e)
        {
           
        }

        /// <summary>
        /// Releases the designer components container only on explicit disposal, then lets the base
        /// Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
