/*
 * Deletes daramad records chosen in grid1, moves focus between the form's inputs from the
 * keyboard, applies values left in form fields when the form is activated, prints an A5 report,
 * and keeps the bank or sandoq chosen in grid3 in step with tShenavar1. Each delete writes a
 * UsersHistory row through the shared MainDB.UsersHistory object, then calls
 * SodooreAsnad.DeleteShenavar and SodooreAsnad.Delete, then removes the daramad row, and grid1 is
 * reloaded once at the end. Several handlers share form fields: status ("new" or "edit") decides
 * how buttonX5 opens Daryaft, oldBankPK and oldSandoqPK carry the grid3 row just left over to the
 * next RowEnter, and description, price, dPK and fishNo are applied on activation. Every query
 * here is filtered by PublicVars.fpCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;
using System.Data.SqlClient;
using MainForm;

namespace Khazaneh
{
    public partial class Daramad : Form
    {
        /// <summary>
        /// Deletes every grid1 row whose tik box is checked, or the row holding the current cell
        /// when none is checked. It runs only if Class1.HasAccessIUD("sayerDaramadhaDel") allows
        /// it. An exception from any grid or database call is shown as a message and ends the
        /// handler, so later checked rows are not processed and grid1_Refresh is skipped.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                if (Class1.HasAccessIUD("sayerDaramadhaDel"))
                {
                    // selectedCount only feeds the confirmation text, while isSelected picks the
                    // single-row or multi-row branch.
                    int selectedCount = 0;
                    bool isSelected = false;
                    // The first pass stops at the first checked row and only sets isSelected.
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        if (Convert.ToBoolean(grid1["tik", i].Value))
                        {
                            isSelected = true;
                            break;
                        }
                    }
                    // The second pass counts every checked row, so three checked rows give
                    // selectedCount = 3.
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        if (Convert.ToBoolean(grid1["tik", i].Value))
                        {
                            selectedCount += 1;
                        }
                    }
                    // With nothing checked, the current row is the one deleted, so the prompt
                    // shows 1 rather than 0.
                    if (selectedCount == 0)
                    {
                        selectedCount = 1;
                    }
                    // Only a Yes answer goes on. No leaves the database untouched and also skips
                    // the refresh.
                    if (MessageBox.Show("کاربر گرامی ، آیا مطمئن هستید که می خواهید تعداد  " + selectedCount + " سند را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DataTable t = new DataTable();
                        if (!isSelected)
                        {
                            // Rows[0] expects the current row's pk1 to exist for this fpCode. If
                            // no row comes back, the exception is caught below and shown to the
                            // user.
                            t = MainAction.PublicSelect("select daryaftPK from daramad where fpCode = " + PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value));
                            // A positive daryaftPK calls for a second confirmation. Answering No
                            // there skips this row completely, including its log entry.
                            if (Convert.ToInt64(t.Rows[0]["daryaftPK"]) > 0)
                            {
                                if (MessageBox.Show("برای این درآمد ، چک دریافت شده است ، آیا مطمئن هستید که می خواهید این درآمد را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                {
                                    // The log row is inserted before any delete call runs, so it
                                    // is written even if a later delete throws.
                                    MainDB.UsersHistory.Reset();
                                    MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                    // The log text comes from grid2's current name2 cell and the
                                    // text of nTextBox4 and nTextBox1, not from the grid1 row
                                    // being deleted. The multi-row branch uses grid1 columns
                                    // instead.
                                    MainDB.UsersHistory.UsersHistory_description = "حذف درآمد  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " " + nTextBox4.Text + " به مبلغ " + nTextBox1.Text;
                                    MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                    MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                    MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                    MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                    MainDB.UsersHistory.UsersHistory_source = "daramad";
                                    MainDB.UsersHistory.Insert(PublicVars.publicConString);
                                    // Steps run in this order, each keyed by the daramad pk1 with
                                    // the argument 48 and fpCode: DeleteShenavar first, then
                                    // Delete, then the daramad row itself.
                                    SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 48, PublicVars.fpCode);
                                    SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 48, PublicVars.fpCode);
                                    MainAction.PublicIUD("delete from daramad where fpCode = " + PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value));
                                }
                            }
                            else
                            {
                                // These are the same steps as the confirmed branch above, run with
                                // no second prompt because daryaftPK is 0 or less.
                                MainDB.UsersHistory.Reset();
                                MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                MainDB.UsersHistory.UsersHistory_description = "حذف درآمد  " + grid2["name2", grid2.CurrentCell.RowIndex].Value + " " + nTextBox4.Text + " به مبلغ " + nTextBox1.Text;
                                MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                MainDB.UsersHistory.UsersHistory_source = "daramad";
                                MainDB.UsersHistory.Insert(PublicVars.publicConString);
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 48, PublicVars.fpCode);
                                SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value), 48, PublicVars.fpCode);
                                MainAction.PublicIUD("delete from daramad where fpCode = " + PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value));
                            }
                        }
                        else
                        {
                            // grid1 is not reloaded until after this loop, so the index i stays
                            // aligned with the rows shown while records are deleted. Each checked
                            // row gets its own daryaftPK lookup, its own optional prompt, its own
                            // log entry and its own deletes.
                            for (int i = 0; i < grid1.Rows.Count; i++)
                            {
                                if (Convert.ToBoolean(grid1["tik", i].Value))
                                {
                                    t = MainAction.PublicSelect("select daryaftPK from daramad where fpCode = " + PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", i].Value));
                                    if (Convert.ToInt64(t.Rows[0]["daryaftPK"]) > 0)
                                    {
                                        if (MessageBox.Show("برای این درآمد ، چک دریافت شده است ، آیا مطمئن هستید که می خواهید این درآمد را حذف کنید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                                        {
                                            MainDB.UsersHistory.Reset();
                                            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                            // Here the log text is built from the row's fishCode1,
                                            // date1 and description1 cells.
                                            MainDB.UsersHistory.UsersHistory_description = "حذف درآمد فیش شماره " + grid1["fishCode1", i].Value + " تاریخ " + grid1["date1", i].Value + " شرح " + grid1["description1", i].Value;
                                            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                            MainDB.UsersHistory.UsersHistory_source = "daramad";
                                            MainDB.UsersHistory.Insert(PublicVars.publicConString);
                                            SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", i].Value), 48, PublicVars.fpCode);
                                            SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", i].Value), 48, PublicVars.fpCode);
                                            MainAction.PublicIUD("delete from daramad where fpCode = " + PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", i].Value));
                                        }
                                    }
                                    else
                                    {
                                        MainDB.UsersHistory.Reset();
                                        MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                        MainDB.UsersHistory.UsersHistory_description = "حذف درآمد فیش شماره " + grid1["fishCode1", i].Value + " تاریخ " + grid1["date1", i].Value + " شرح " + grid1["description1", i].Value;
                                        MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                        MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        MainDB.UsersHistory.UsersHistory_source = "daramad";
                                        MainDB.UsersHistory.Insert(PublicVars.publicConString);
                                        SodooreAsnad.DeleteShenavar(Convert.ToInt64(grid1["pk1", i].Value), 48, PublicVars.fpCode);
                                        SodooreAsnad.Delete(Convert.ToInt64(grid1["pk1", i].Value), 48, PublicVars.fpCode);
                                        MainAction.PublicIUD("delete from daramad where fpCode = " + PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid1["pk1", i].Value));
                                    }
                                }
                            }
                        }
                        // grid1 is reloaded once, after every deletion in either branch.
                        grid1_Refresh();
                    }
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// nTextBox4 is highlighted yellow while it has focus, and Leave sets it back to white.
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
        /// Return moves on to nTextBox1. KeyDown below also sends Up to nTextBox5 and Down to
        /// nTextBox1, so the arrow keys move through the fields in order.
        /// </summary>
        private void nTextBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                nTextBox1.Focus();
            }
        }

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
        /// Insert triggers buttonX2's click handler. Return moves on to calendar1, and calendar1 in
        /// turn passes Return on to grid2.
        /// </summary>
        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert)
            {
                buttonX2.PerformClick();
            }
            if (e.KeyCode == Keys.Return)
            {
                calendar1.Focus();
            }
        }

        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                grid2.Focus();
            }
        }

        /// <summary>
        /// Right and Left move focus out of grid3, to grid2 or to nTextBox5.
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
        }

        /// <summary>
        /// Applies values left in description, price, dPK and fishNo each time the form becomes
        /// active. dPK and fishNo are cleared after use, so each of them applies once per value
        /// set. Daryaft.source is cleared first on every activation.
        /// </summary>
        private void Hazineh_Activated(object sender, EventArgs e)
        {
            Daryaft.source = string.Empty;
            if (description != null)
            {
                if (description != string.Empty)
                {
                    // description replaces nTextBox4 only when it differs from grid2's current
                    // name2, compared case-insensitively after trimming the grid value. For
                    // example, description "Rent" against a cell holding "rent " leaves the box
                    // unchanged.
                    if (description.ToLower() == grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString().Trim().ToLower())
                    {
                        
                    }
                    else
                    {
                        nTextBox4.Text = description;
                    }
                    
                }
            }
            // A positive price fills nTextBox1, then clicks buttonX1 and then toolStripButton3, in
            // that order.
            if (price > 0)
            {
                nTextBox1.Text = price.ToString();
                buttonX1.PerformClick();
                toolStripButton3.PerformClick();
            }
            // Selects the grid1 row whose pk1 equals dPK, switches to edit mode and loads it with
            // GetInfo. If no row matches, the current cell stays where it was, but GetInfo still
            // runs.
            if (dPK > 0)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (dPK == Convert.ToInt64(grid1["pk1", i].Value))
                    {
                        grid1.CurrentCell = grid1[0, i];
                        break;
                    }
                }
                status = "edit";
                grid1.Focus();
                GetInfo();
                // dPK is zeroed so the row is selected only once for each value set.
                dPK = 0;
                Hesabdari.TarazSys.Daftar.refresh = true;
            }
            // fishNo is copied into nTextBox5 once and then cleared.
            if (fishNo != null)
            {
                if (fishNo != string.Empty)
                {
                    nTextBox5.Text = fishNo;
                    fishNo = string.Empty;
                }
            }
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Any click on grid1 loads the current row and puts the form in edit mode.
        /// </summary>
        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            status = "edit";
            GetInfo();
        }

        /// <summary>
        /// Every key is first passed to MainForm.CallHotWideKey as an int, and then the form
        /// shortcuts run. Insert clicks toolStripButton3, Ctrl+D clicks toolStripButton2 (the
        /// delete above), and Escape asks before closing with No as the default. F7 clicks buttonX4
        /// and F2 clicks buttonX1.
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
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "تائیدیه خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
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
        /// Opens CreateCodesQuick with the kol, moeen and Tafsili1 to Tafsili4 values read from
        /// sayerDaramadhaDefCodes for the current fpCode.
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable t = new DataTable();
                t = MainAction.PublicSelect("select * from sayerDaramadhaDefCodes where fpCode = " + PublicVars.fpCode);
                // Expects one sayerDaramadhaDefCodes row for the current fpCode; with none, Rows[0]
                // throws and the message is shown to the user.
                CreateCodesQuick createTaf = new CreateCodesQuick("daramad", Convert.ToInt64(t.Rows[0]["kol"]), Convert.ToInt64(t.Rows[0]["moeen"]), Convert.ToInt64(t.Rows[0]["Tafsili1"]), Convert.ToInt64(t.Rows[0]["Tafsili2"]), Convert.ToInt64(t.Rows[0]["Tafsili3"]), Convert.ToInt64(t.Rows[0]["Tafsili4"]));
                // ShowDialog blocks, so GetDaramad runs only after the dialog has closed.
                createTaf.ShowDialog();
                GetDaramad();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void grid2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid2.Focus();
            }
        }

        private void grid2_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        /// <summary>
        /// descriptionLbl is updated on key up, after an arrow key has already moved CurrentCell to
        /// the new row. The mouse-click handlers below do the same for clicks.
        /// </summary>
        private void grid2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (grid2.Rows.Count > 0)
                {
                    descriptionLbl.Text = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Selects radioButton1 first, then stops and returns focus to calendar1 if its date falls
        /// outside the fpCode range. Otherwise it opens Daryaft with the "hazineh" filter. In edit
        /// mode it passes daryaftPK1 with source "Daryaft", and in new mode a built description
        /// with source "daramad". Any other status value opens nothing.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            radioButton1.Checked = true;
            if (Class1.IsDateInFPRange(calendar1.GetDate(), PublicVars.fpCode) == false)
            {
                calendar1.Focus();
                return;
            }
            
            string[] where = new string[1];
            where[0] = "hazineh";
            if (status == "edit")
            {
                Daryaft daryaft = new Daryaft(0, where);
                Daryaft.source = "Daryaft";
                Daryaft.daryaftListPK = daryaftPK1;
                Daryaft.customerName = string.Empty;
                Daryaft.customerPK = 0;
                daryaft.ShowDialog();
            }
            if (status == "new")
            {
                Daryaft daryaft = new Daryaft(0, where);
                // For example, name2 "Rent" and nTextBox4 " extra " give "Rent extra". An empty
                // nTextBox4 gives "Rent", because the outer Trim drops the joining space.
                Daryaft.description = (grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString() + " " + nTextBox4.Text.Trim()).Trim();
                Daryaft.source = "daramad";
                Daryaft.customerName = string.Empty;
                Daryaft.customerPK = 0;
                daryaft.ShowDialog();
            }
        }

        /// <summary>
        /// Entering grid3 selects radioButton2, and PrintA5 then takes daryaftType from grid3's
        /// current row.
        /// </summary>
        private void grid3_Enter(object sender, EventArgs e)
        {
            radioButton2.Checked = true;
        }

        /// <summary>
        /// With no PrevDateUsers row for this fpCode, the calendar is just enabled. Otherwise the
        /// Shamsi date is converted to Miladi and cleared if UsrtCanModifyPreviousDate refuses it
        /// for the current user.
        /// </summary>
        private void calendar1_Leave(object sender, EventArgs e)
        {
            DataTable t = new DataTable();
            t = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);
            if (t.Rows.Count == 0)
            {
                calendar1.Enabled = true;
            }
            else
            {
                if (Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate()), PublicVars.userPK) == false)
                {
                    calendar1.ClearDate();
                }
            }
        }

        private void grid3_MouseClick(object sender, MouseEventArgs e)
        {
            if (grid3.Rows.Count > 0)
            {
                descriptionLbl.Text = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
            }
        }

        private void grid3_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (grid3.Rows.Count > 0)
                {
                    descriptionLbl.Text = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
                }
            }
        }

        private void grid2_MouseClick(object sender, MouseEventArgs e)
        {
            if (grid2.Rows.Count > 0)
            {
                descriptionLbl.Text = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
            }
        }

        /// <summary>
        /// Columns fill grid1 only when the form is wider than 1024 pixels. At exactly 1024 or
        /// less, automatic sizing is turned off.
        /// </summary>
        private void Daramad_Resize(object sender, EventArgs e)
        {
            if (Width > 1024)
            {
                grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            else
            {
                grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            }
        }

        /// <summary>
        /// Keeps tShenavar1's manual bank and sandoq entries in step with grid3. The type3 Tag
        /// chooses which kind is set to this row's pk3, and the value remembered by RowLeave is
        /// unset first. For example, moving from bank 5 to sandoq 9 unsets bank 5, unsets the old
        /// sandoq and sets sandoq 9. Errors such as a null Tag are swallowed, so moving between
        /// rows goes on.
        /// </summary>
        private void grid3_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (grid3["type3", e.RowIndex].Tag.ToString() == "bank")
                {
                    tShenavar1.UnSetManual(new List<string[]>() { new string[] { "bank", oldBankPK.ToString() } });
                    tShenavar1.SetManual(new List<string[]>() { new string[] { "bank", grid3["pk3", e.RowIndex].Value.ToString() } });
                }
                else
                {
                    tShenavar1.UnSetManual(new List<string[]>() { new string[] { "bank", oldBankPK.ToString() } });
                }
                if (grid3["type3", e.RowIndex].Tag.ToString() == "sandoq")
                {
                    tShenavar1.UnSetManual(new List<string[]>() { new string[] { "sandoq", oldSandoqPK.ToString() } });
                    tShenavar1.SetManual(new List<string[]>() { new string[] { "sandoq", grid3["pk3", e.RowIndex].Value.ToString() } });
                }
                else
                {
                    tShenavar1.UnSetManual(new List<string[]>() { new string[] { "sandoq", oldSandoqPK.ToString() } });
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// WinForms raises RowLeave before the next row's RowEnter. This records the pk3 of the
        /// bank or sandoq row being left, so RowEnter can unset it.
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

        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Loads DaramadA5.mrt from print\reports\Khazaneh under the startup path, compiles it and
        /// fills its variables from the form's controls. When onTime is true it prints with
        /// Print(false), and otherwise it opens a preview owned by this form. Errors are shown as a
        /// message.
        /// </summary>
        private void PrintA5(bool onTime, string time)
        {
            try
            {
                Stimulsoft.Report.StiReport rep = new Stimulsoft.Report.StiReport();
                Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl = new Stimulsoft.Report.Viewer.StiViewerControl();
                stiViewerControl.Report = rep;
                rep.Load(Application.StartupPath + "\\print\\reports\\Khazaneh\\DaramadA5.mrt");
                rep.Compile();
                // The time argument is added after the calendar date, separated by a space.
                rep["date"] = calendar1.GetDate() + " " + time;
                rep["sanadNo"] = nTextBox2.SimpleText;
                rep["type"] = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                // daryaftType follows the radio buttons: radioButton1 gives a fixed label and
                // radioButton2 uses grid3's current name3. If neither is checked, the variable
                // keeps whatever value the template loaded.
                if (radioButton1.Checked == true)
                {
                    rep["daryaftType"] = "دریافت چک";
                }
                if (radioButton2.Checked == true)
                {
                    rep["daryaftType"] = grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
                }
                rep["fishNo"] = nTextBox5.SimpleText;
                rep["Description"] = nTextBox4.Text;
                rep["price"] = Class1.money(nTextBox1.SimpleText);
                if (onTime == true)
                {
                    stiViewerControl.Report.Print(false);
                }
                else
                {
                    stiViewerControl.Report.Show(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The preview opens only when time is not empty, and time becomes the time part of the
        /// report date.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (time != string.Empty)
            {
                PrintA5(false, time);
            }
        }

        /// <summary>
        /// Space toggles tik on the current grid1 row and then moves down. It goes to column 1 of
        /// the next row, or on the last row to column 2 of the same row. The inner try swallows
        /// failures while moving the cell.
        /// </summary>
        private void grid1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid1.Rows.Count > 0)
                    {
                        if (Convert.ToBoolean(grid1["tik", grid1.CurrentCell.RowIndex].Value) == false)
                        {
                            grid1["tik", grid1.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            grid1["tik", grid1.CurrentCell.RowIndex].Value = false;
                        }
                        try
                        {
                            // With 4 rows, toggling index 3 (the last row) stays on row 3 at
                            // column 2, while toggling index 1 moves to row 2 at column 1.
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
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            // Arrow keys, PageUp and PageDown load the new current row in edit mode, as a mouse
            // click does.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Prior || e.KeyCode == Keys.Next)
            {
                status = "edit";
                GetInfo();
            }
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer components are disposed only when disposing is true, that is, when called from
        /// Dispose and not from a finalizer. The base Form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
