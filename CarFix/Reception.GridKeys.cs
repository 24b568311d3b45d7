/*
 * Handles the Reception form's keyboard, mouse and focus events, and builds its printout. The
 * checklist grids (grid1 to grid5 and grid8) share one key pattern: Up or Down copies the current
 * row's description into textBox11, Space toggles the row's tik checkbox and moves to the next
 * row, and F5 opens a maintenance dialog and then reloads a grid. Enter on several inputs moves
 * focus along a fixed chain, and the four fuel labels act as a single choice stored in fuelStatus.
 * buttonX6 passes the picture bytes downMS and upMS into CarPlan's static fields and reads them
 * back after the dialog. The print handler loads a report template, preferring one stored in
 * PrintCustomize, then fills its variables from the form's controls and from the ticked rows of
 * grid1 to grid6 and grid8.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Public.DBManagement;
using Telerik.WinControls;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer;

namespace CarFix
{
    public partial class Reception : Form

    {

        /// <summary>
        /// Shows grid5's current description in textBox11. It uses Value.ToString() directly, so a
        /// null CurrentCell or a null cell value raises an exception here, where Convert.ToString
        /// in the key handlers would give an empty string.
        /// </summary>
        private void Grid5_Select()
        {
            this.textBox11.Text = grid5["description5", grid5.CurrentCell.RowIndex].Value.ToString();
        }


        private void Grid6_Select()
        {
            this.textBox11.Text = grid6["description6", grid6.CurrentCell.RowIndex].Value.ToString();
        }

        private void Grid8_Select()
        {
            this.textBox11.Text = grid8["description8", grid8.CurrentCell.RowIndex].Value.ToString();
        }
        #region grid Key down & click

        /// <summary>
        /// Keys for grid1. Up or Down refreshes textBox11 only when a current cell exists. F5 waits
        /// for the modal dialog to close before calling Grid1_Refresh, so changes made in the
        /// dialog are loaded. Space toggles tik1 and moves the cursor.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && grid1.CurrentCell != null)
            {
                this.textBox11.Text = Convert.ToString(grid1["description1", grid1.CurrentCell.RowIndex].Value);
            }
            if ((e.KeyCode == Keys.F5))
            {
                CarFix.CarDossiers.CarCheragh c = new CarFix.CarDossiers.CarCheragh();
                c.ShowDialog(); Grid1_Refresh();
            }

            if ((e.KeyCode == Keys.Space))
            {
                try
                {
                    if ((grid1.Rows.Count > 0))
                    {
                        // Convert.ToBoolean turns a null cell into false, so a fresh row ticks on
                        // the first Space. A DBNull value throws instead, and the outer catch
                        // shows the message.
                        if (!Convert.ToBoolean(this.grid1["tik1", this.grid1.CurrentCell.RowIndex].Value))
                        {
                            this.grid1["tik1", this.grid1.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            this.grid1["tik1", this.grid1.CurrentCell.RowIndex].Value = false;
                        }
                        // After a toggle the cursor moves down one row at column 1. On the last
                        // row it stays on the row and goes to column 2. For example, with 5 rows,
                        // Space on row 2 lands on row 3, column 1, and Space on row 4 lands on row
                        // 4, column 2. Any error from setting CurrentCell is ignored, so the
                        // toggle still stands.
                        try
                        {

                            if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                                grid1.CurrentCell = this.grid1[2, this.grid1.CurrentCell.RowIndex];

                            else
                                grid1.CurrentCell = this.grid1[1, this.grid1.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                }
            }
        }



        /// <summary>
        /// Same key pattern as grid1_KeyDown, using grid2's description2 and tik2 columns, the
        /// CarAyeneh dialog and Grid2_Refresh.
        /// </summary>
        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && grid2.CurrentCell != null)
            {
                this.textBox11.Text = Convert.ToString(grid2["description2", grid2.CurrentCell.RowIndex].Value);
            }
            if ((e.KeyCode == Keys.F5))
            {
                CarFix.CarDossiers.CarAyeneh c = new CarFix.CarDossiers.CarAyeneh();
                c.ShowDialog(); Grid2_Refresh();
            }

            if ((e.KeyCode == Keys.Space))
            {
                try
                {
                    if ((grid2.Rows.Count > 0))
                    {
                        if (!Convert.ToBoolean(this.grid2["tik2", this.grid2.CurrentCell.RowIndex].Value))
                        {
                            this.grid2["tik2", this.grid2.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            this.grid2["tik2", this.grid2.CurrentCell.RowIndex].Value = false;
                        }
                        try
                        {

                            if (grid2.Rows.Count - 1 == grid2.CurrentCell.RowIndex)
                                grid2.CurrentCell = this.grid2[2, this.grid2.CurrentCell.RowIndex];

                            else
                                grid2.CurrentCell = this.grid2[1, this.grid2.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                }
            }
        }
        
        /// <summary>
        /// Same key pattern as grid1_KeyDown, using grid3's description3 and tik3 columns, the
        /// CarBadaneh dialog and Grid3_Refresh.
        /// </summary>
        private void grid3_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && grid3.CurrentCell != null)
            {
                this.textBox11.Text = Convert.ToString(grid3["description3", grid3.CurrentCell.RowIndex].Value);
            }
            if ((e.KeyCode == Keys.F5))
            {
                CarFix.CarDossiers.CarBadaneh c = new CarFix.CarDossiers.CarBadaneh();
                c.ShowDialog(); Grid3_Refresh();
            }

            if ((e.KeyCode == Keys.Space))
            {
                try
                {
                    if ((grid3.Rows.Count > 0))
                    {
                        if (!Convert.ToBoolean(this.grid3["tik3", this.grid3.CurrentCell.RowIndex].Value))
                        {
                            this.grid3["tik3", this.grid3.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            this.grid3["tik3", this.grid3.CurrentCell.RowIndex].Value = false;
                        }
                        try
                        {

                            if (grid3.Rows.Count - 1 == grid3.CurrentCell.RowIndex)
                                grid3.CurrentCell = this.grid3[2, this.grid3.CurrentCell.RowIndex];

                            else
                                grid3.CurrentCell = this.grid3[1, this.grid3.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                }
            }
        }

        
        /// <summary>
        /// Same key pattern as grid1_KeyDown, using grid4's description4 and tik4 columns, the
        /// CarMotori dialog and Grid4_Refresh.
        /// </summary>
        private void grid4_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && grid4.CurrentCell != null)
            {
                this.textBox11.Text = Convert.ToString(grid4["description4", grid4.CurrentCell.RowIndex].Value);
            }
            if ((e.KeyCode == Keys.F5))
            {
                CarFix.CarDossiers.CarMotori c = new CarFix.CarDossiers.CarMotori();
                c.ShowDialog(); Grid4_Refresh();
            }

            if ((e.KeyCode == Keys.Space))
            {
                try
                {
                    if ((grid4.Rows.Count > 0))
                    {
                        if (!Convert.ToBoolean(this.grid4["tik4", this.grid4.CurrentCell.RowIndex].Value))
                        {
                            this.grid4["tik4", this.grid4.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            this.grid4["tik4", this.grid4.CurrentCell.RowIndex].Value = false;
                        }
                        try
                        {

                            if (grid4.Rows.Count - 1 == grid4.CurrentCell.RowIndex)
                                grid4.CurrentCell = this.grid4[2, this.grid4.CurrentCell.RowIndex];

                            else
                                grid4.CurrentCell = this.grid4[1, this.grid4.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                }
            }
        }
       
        /// <summary>
        /// Same key pattern as grid1_KeyDown, using grid5's description5 and tik5 columns, the
        /// CarLastik dialog and Grid5_Refresh.
        /// </summary>
        private void grid5_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && grid5.CurrentCell != null)
            {
                this.textBox11.Text = Convert.ToString(grid5["description5", grid5.CurrentCell.RowIndex].Value);
            }
            if ((e.KeyCode == Keys.F5))
            {
                CarFix.CarDossiers.CarLastik c = new CarFix.CarDossiers.CarLastik();
                c.ShowDialog(); Grid5_Refresh();
            }

            if ((e.KeyCode == Keys.Space))
            {
                try
                {
                    if ((grid5.Rows.Count > 0))
                    {
                        if (!Convert.ToBoolean(this.grid5["tik5", this.grid5.CurrentCell.RowIndex].Value))
                        {
                            this.grid5["tik5", this.grid5.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            this.grid5["tik5", this.grid5.CurrentCell.RowIndex].Value = false;
                        }
                        try
                        {

                            if (grid5.Rows.Count - 1 == grid5.CurrentCell.RowIndex)
                                grid5.CurrentCell = this.grid5[2, this.grid5.CurrentCell.RowIndex];

                            else
                                grid5.CurrentCell = this.grid5[1, this.grid5.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                }
            }
        }

        /// <summary>
        /// grid7 handles only Space, and it shows the tick twice. The tik7 value and the
        /// description7 cell's back color change together: yellow when ticked, white when cleared.
        /// Up, Down and F5 do nothing here.
        /// </summary>
        private void grid7_KeyDown(object sender, KeyEventArgs e)
        {
           
            if ((e.KeyCode == Keys.Space))
            {//این قسمت چک باکس فعال شده هست
                try
                {
                    if ((grid7.Rows.Count > 0))
                    {
                        if (!Convert.ToBoolean(this.grid7["tik7", this.grid7.CurrentCell.RowIndex].Value))
                        {
                            this.grid7["tik7", this.grid7.CurrentCell.RowIndex].Value = true;
                            this.grid7["description7", this.grid7.CurrentCell.RowIndex].Style.BackColor = Color.Yellow;
                        }
                        else
                        {
                            this.grid7["tik7", this.grid7.CurrentCell.RowIndex].Value = false;
                            this.grid7["description7", this.grid7.CurrentCell.RowIndex].Style.BackColor = Color.White;
                        }
                        try
                        {

                            // Same cursor rule as the other grids: the next row at column 1, or
                            // column 2 of the same row when on the last row.
                            if (grid7.Rows.Count - 1 == grid7.CurrentCell.RowIndex)
                                grid7.CurrentCell = this.grid7[2, this.grid7.CurrentCell.RowIndex];

                            else
                                grid7.CurrentCell = this.grid7[1, this.grid7.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                }
            }
        }

        /// <summary>
        /// Enter in the third time field opens comboBox11's list and gives it focus, so entry
        /// continues with the owner.
        /// </summary>
        private void maskedTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return))
            {
                comboBox11.DroppedDown = true;
                comboBox11.Focus();
            }
        }

        /// <summary>
        /// Runs a search only while no list item is selected, which is the case while the user is
        /// typing. Picking an item sets SelectedIndex and skips the search.
        /// </summary>
        private void comboBox11_TextChanged(object sender, EventArgs e)
        {
            if (comboBox11.SelectedIndex == -1)
            {
                try
                {
                    // Single quotes are doubled so the typed text stays inside the SQL string
                    // literal. For example, O'Neil becomes O''Neil.
                    string search = comboBox11.Text.Replace("'", "''");
                    // Matches the text as a substring of any of five name or ID columns. The
                    // search is limited to contacts of type customer in the current fpCode, and
                    // results are sorted by family name, name and HOName.
                    combo11_Refresh("select HAWorkTel,HAHomeTel,HAMobile,publicCode,pk,code,HAName,haFamily,HOName,hanationalCode,hoeqtesadiCode from contacts where (HAName like '%" + search + "%' or HAFamily like '%" + search + "%' or HOName like '%" + search + "%' or HanationalCode like '%" + search + "%' or HoEqtesadiCode like '%" + search + "%') and type = 'customer' and fpCode = " + Public.PublicVars.fpCode + " order by  HAFamily,HAName,HOName ");
                    // Puts the caret after the last character with nothing selected, so further
                    // typing appends to the search text. Any exception from the search or reload
                    // is ignored, so typing goes on.
                    comboBox11.Select(comboBox11.Text.Length, 0);
                }
                catch { }
            }
        }

        /// <summary>
        /// Enter moves focus to textBox15. F5 opens the CarBimeh dialog and reloads comboBox9 after
        /// it closes.
        /// </summary>
        private void comboBox9_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return))
            {
                textBox15.Focus();
            }
            if ((e.KeyCode == Keys.F5))
            {
                CarFix.CarDossiers.CarBimeh c = new CarFix.CarDossiers.CarBimeh();
                c.ShowDialog(); combo9_Refresh();
            }
        }

        /// <summary>
        /// Highlights textBox2 in yellow while it has focus. textBox2_Leave turns it back to white.
        /// </summary>
        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.Yellow;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }

        /// <summary>
        /// A mouse click on grids 1 to 5 and grid 8 runs the matching GridN_Select. These calls do
        /// not check whether a row exists.
        /// </summary>
        private void grid1_MouseClick(object sender, MouseEventArgs e)
        {
            Grid1_Select();
        }

        private void grid2_MouseClick(object sender, MouseEventArgs e)
        {
            Grid2_Select();
        }

        private void grid3_MouseClick(object sender, MouseEventArgs e)
        {
            Grid3_Select();
        }

        private void grid4_MouseClick(object sender, MouseEventArgs e)
        {
            Grid4_Select();
        }

        private void grid5_MouseClick(object sender, MouseEventArgs e)
        {
            Grid5_Select();
        }

        #endregion

        /// <summary>
        /// The four fuel labels work like radio buttons. Each click paints the other labels white
        /// and its own label red, then stores its number, 1 to 4, in fuelStatus.
        /// </summary>
        private void label39_Click(object sender, EventArgs e)
        {
            label39.BackColor = Color.White;
            label40.BackColor = Color.White;
            label41.BackColor = Color.White;
            label42.BackColor = Color.White;
            label39.BackColor = Color.Red;
            fuelStatus = 1;
        }

        private void label40_Click(object sender, EventArgs e)
        {
            label39.BackColor = Color.White;
            label41.BackColor = Color.White;
            label42.BackColor = Color.White;
            label40.BackColor = Color.Red;
            fuelStatus = 2;
        }

        private void label41_Click(object sender, EventArgs e)
        {
            label39.BackColor = Color.White;
            label40.BackColor = Color.White;
            label42.BackColor = Color.White;
            label41.BackColor = Color.Red;
            fuelStatus = 3;
        }

        private void label42_Click(object sender, EventArgs e)
        {
            label39.BackColor = Color.White;
            label40.BackColor = Color.White;
            label41.BackColor = Color.White;
            label42.BackColor = Color.Red;
            fuelStatus = 4;
        }




        /// <summary>
        /// Key handler for grid8, following the grid1_KeyDown pattern with the description8 and
        /// tik8 columns. Its F5 branch opens the CarLastik dialog and calls Grid5_Refresh, as
        /// grid5's F5 does.
        /// </summary>
        private void dataGridViewX1_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && grid8.CurrentCell != null)
            {
                this.textBox11.Text = Convert.ToString(grid8["description8", grid8.CurrentCell.RowIndex].Value);
            }
            if ((e.KeyCode == Keys.F5))
            {
                CarFix.CarDossiers.CarLastik c = new CarFix.CarDossiers.CarLastik();
                c.ShowDialog(); Grid5_Refresh();
            }


            if ((e.KeyCode == Keys.Space))
            {
                try
                {
                    if ((grid8.Rows.Count > 0))
                    {
                        if (!Convert.ToBoolean(this.grid8["tik8", this.grid8.CurrentCell.RowIndex].Value))
                        {
                            this.grid8["tik8", this.grid8.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            this.grid8["tik8", this.grid8.CurrentCell.RowIndex].Value = false;
                        }
                        try
                        {

                            if (grid8.Rows.Count - 1 == grid8.CurrentCell.RowIndex)
                                grid8.CurrentCell = this.grid8[2, this.grid8.CurrentCell.RowIndex];
                            else
                                grid8.CurrentCell = this.grid8[1, this.grid8.CurrentCell.RowIndex + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message);
                }
            }
        }

        private void grid8_MouseClick(object sender, MouseEventArgs e)
        {
            Grid8_Select();
        }

        /// <summary>
        /// The delivery time fields maskedTextBox6, 5 and 4 turn yellow on focus and white on
        /// leave.
        /// </summary>
        private void maskedTextBox6_Enter(object sender, EventArgs e)
        {
            maskedTextBox6.BackColor = Color.Yellow;
        }

        private void maskedTextBox5_Enter(object sender, EventArgs e)
        {
            maskedTextBox5.BackColor = Color.Yellow;
        }

        private void maskedTextBox4_Enter(object sender, EventArgs e)
        {
            maskedTextBox4.BackColor = Color.Yellow;
        }

        private void maskedTextBox6_Leave(object sender, EventArgs e)
        {
            maskedTextBox6.BackColor = Color.White;
        }

        private void maskedTextBox5_Leave(object sender, EventArgs e)
        {
            maskedTextBox5.BackColor = Color.White;
        }

        private void maskedTextBox4_Leave(object sender, EventArgs e)
        {
            maskedTextBox4.BackColor = Color.White;
        }

        /// <summary>
        /// Enter moves through the delivery time fields in order: 6, then 5, then 4, then
        /// calendar3.
        /// </summary>
        private void maskedTextBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return))
            {
                maskedTextBox5.Focus();
            }
        }

        private void maskedTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return))
            {
                maskedTextBox4.Focus();
            }
        }

        private void maskedTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return))
            {
                calendar3.Focus();
            }
        }

        private void toolStripButton3_ButtonClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the watermark settings with the same pair of keys, "Reception" and "a4portrate",
        /// that the print handler passes to SetWMPic and SetWMText.
        /// </summary>
        private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.SettingPrintWatermark s = new Public.SettingPrintWatermark("Reception", "a4portrate");
            s.ShowDialog();
        }

        private void buttonX6_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs a car chosen in comboBox2. Its SelectedIndex picks the key from combo2PK,
                // which is indexed in step with the combo's items.
                if (comboBox2.SelectedIndex != -1)
                {
                    CarPlan p = new CarPlan("Reception", combo2PK[comboBox2.SelectedIndex]);
                    // Only non-null picture bytes are copied into CarPlan's static fields. When
                    // this reception has no pictures yet, the fields stay as they are.
                    if (downMS != null)
                        CarPlan.downMS = downMS;
                    if (upMS != null)
                        CarPlan.upMS = upMS;
                    p.ShowDialog();
                    // The marked pictures come back to this reception (saved and printed with it); the next
                    // reception opens the dialog on its own pictures.
                    downMS = CarPlan.downMS;
                    upMS = CarPlan.upMS;
                    CarPlan.downMS = CarPlan.upMS = null;
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        private void Reception_FormClosed(object sender, FormClosedEventArgs e)
        {
            part.Clear();
        }

        /// <summary>
        /// A double click or Enter on grid9 runs Grid9_Select.
        /// </summary>
        private void grid9_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Grid9_Select();
        }

        private void grid9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Grid9_Select();
            }
        }

        private void چاپToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // rTextBox1.Tag marks whether a reception document is chosen. Without one, an
                // information message is shown, focus returns to rTextBox1, and no report is
                // built.
                if (rTextBox1.Tag == null)
                {
                    MessageBox.Show("لطفا یک سند پذیرش را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    rTextBox1.Focus();
                    return;
                }
                rTextBox1.Focus();
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                // The viewer is bound to the same StiReport object that is loaded below.
                // viewer.Report.Pages therefore refers to the template finally loaded.
                Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                viewer.Report = report;
                report.Load(Application.StartupPath + @"\print\CarFix\Reception.mrt");
                DataTable dt3 = new DataTable();
                DataTable dt = new DataTable();
                MainAction dbmng = new Public.DBManagement.MainAction();
                // Looks for a customized template for this form and pattern in the current fpCode.
                // If one exists, its reportFile bytes are written to temp under the name
                // sourcePattern plus ".mrt" (here carreception1.mrt) and loaded from there.
                dt = dbmng.PublicSelectThread("select * from PrintCustomize where sourceForm = 'carreception' and sourcePattern = 'carreception1' and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                if (dt.Rows.Count > 0)
                {
                    Public.Class1.ConvertByteToFile(
Application.StartupPath + "\\temp\\",
dt.Rows[0]["sourcePattern"].ToString() + ".mrt",
(byte[])dt.Rows[0]["reportFile"]);
                    report.Load(Application.StartupPath + @"\temp\" + dt.Rows[0]["sourcePattern"].ToString() + ".mrt");
                }
                else
                {
                    // With no customized row, the template from the print\carfix folder is used.
                    report.Load(Application.StartupPath + @"\print\carfix\reception.mrt");
                }
                Public.Class1.SetWMPic("Reception", "a4portrate", report);
                Public.Class1.SetWMText("Reception", "a4portrate", report);
                // A Yes/No prompt with No as the default button decides about the template's
                // second page (Pages[1]). Yes leaves it as it is; No disables it so it is left out
                // of the output.
                if (MessageBox.Show("آیا می خواهید فرم خالی کاردکس چاپ شود ؟", "توجه", MessageBoxButtons.YesNo,
                         MessageBoxIcon.Question, MessageBoxDefaultButton.Button2,
                         MessageBoxOptions.RightAlign) == DialogResult.Yes)
                { }
                else
                {
                    viewer.Report.Pages[1].Enabled = false;
                }
                // The variables below are assigned through the report indexer after Compile, so
                // they are set on the compiled report that is then shown.
                report.Compile();

                #region image

                // A null downMS or upMS makes the MemoryStream constructor throw. The empty catch
                // then leaves the picture variable unset, and the report prints without that
                // picture.
                try
                {
                    MemoryStream ms = new MemoryStream(downMS);
                    // The decoded image is copied into a new Bitmap because an image from
                    // Image.FromStream needs its stream to stay open. The copy lets the stream be
                    // disposed right away.
                    report["image"] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(ms));
                    ms.Dispose();
                }
                catch { }
                try
                {
                    MemoryStream ms = new MemoryStream(upMS);
                    report["upImage"] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(ms));
                    ms.Dispose();
                }
                catch (Exception)
                {
                }

                #endregion

                report["heram"] = nTextBox11.SimpleText;
                report["receptionNo"] = nTextBox1.Text.Trim();
                report["barCode"] = nTextBox1.Text.Trim();
                report["pDate"] = calendar2.GetDate();
                // Joins the reception time fields as hours:minutes:seconds. For example, 9, 05 and
                // 00 give 9:05:00.
                report["pTime"] = maskedTextBox1.Text.Trim() + ":" + maskedTextBox2.Text.Trim() + ":" + maskedTextBox3.Text.Trim();
                // The compared calendar value is treated as "no delivery date yet", and the
                // variable is left empty. Otherwise the date is followed by a space and the time
                // from maskedTextBox6, 5 and 4, such as "14:30:00".
                if (calendar1.GetDate() == "1300/01/01")
                {
                    report["tahvilDateTime"] = "";
                }
                else
                {
                    report["tahvilDateTime"] = calendar1.GetDate() + " "
                        + maskedTextBox6.Text.Trim() + ":" + maskedTextBox5.Text.Trim() + ":" + maskedTextBox4.Text.Trim();
                }
                // If comboBox11 has no selected item, SelectedItem.ToString() throws. The outer
                // catch then shows the message and no preview opens. The same applies to the
                // combos used for brand and pelak.
                report["malek"] = comboBox11.SelectedItem.ToString();
                // The final Trim drops the joining space when one phone field is empty. For
                // example, "" and "0912" give "0912".
                report["tel"] = (textBox4.Text.Trim() + " " + textBox5.Text.Trim()).Trim();
                report["user"] = Public.PublicVars.userName;
                report["brand"] = (comboBox2.SelectedItem.ToString() + " " + comboBox3.SelectedItem.ToString() + " " + comboBox5.SelectedItem.ToString() + " " + comboBox4.SelectedItem.ToString()).Trim();
                report["description"] = textBox2.Text.Trim();
                report["karkard"] = nTextBox5.Text;
                // Only the first two parts are separated by a space; the combo text and nTextBox2
                // follow with no separator. For example, 12, 345, B and 67 give "12 345B67".
                report["pelak"] = (nTextBox4.SimpleText + " " + nTextBox3.SimpleText + comboBox6.SelectedItem.ToString() + nTextBox2.SimpleText).Trim();
                report["pelakSayer"] = textBox8.Text.Trim();
                report["shasiNo"] = textBox6.Text.Trim();
                report["motorNo"] = textBox7.Text.Trim();
                report["malekProb"] = textBox9.Text.Trim();
                report["karshenasProb"] = textBox10.Text.Trim();
                report["dastoorKar"] = nTextBox8.Text.Trim();
                report["tahvildahandehName"] = nTextBox7.Text.Trim();
                report["tahvildahandehTel"] = textBox12.Text.Trim();
                // Convert.ToInt16 rounds the decimal value and throws OverflowException outside
                // the Int16 range.
                report["fuel"] = Convert.ToInt16(numericUpDown1.Value);
                report["color"] = comboBox7.Text.Trim();
                // checkBox1 chooses which of two fixed sentences about taking the car out goes
                // into the drive variable.
                if (checkBox1.Checked)
                {
                    report["drive"] = "تعمیرگاه اجازه خروج و راندن خودرو را دارد";
                }
                else
                {
                    report["drive"] = "تعمیرگاه اجازه خروج و راندن خودرو را ندارد";
                }
                // The print logo comes from the first settingPublic1 row of the fpCode. A missing
                // row skips the step, and a DBNull or unreadable image is ignored, so the logo is
                // simply left out.
                dt3 = Public.DBManagement.MainAction.PublicSelect("select * from settingPublic1 where fpcode = " + Public.PublicVars.fpCode);
                if (dt3.Rows.Count < 1)
                { }

                else
                {
                    try
                    {
                        byte[] imageData = (byte[])dt3.Rows[0]["printLogo"];
                        MemoryStream ms = new MemoryStream(imageData);
                        report["logo"] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(ms));
                        ms.Dispose();
                    }
                    catch
                    {
                    }
                }
 
                string dsc;
                int i;
                dsc = "";

                // The tools variable joins the descriptions of the ticked grid6 rows, each with a
                // leading "-". For example, ticked rows A and C give "-A-C", and no ticked rows
                // give an empty string. A null description in a ticked row throws, and the outer
                // catch shows it.
                for (i = 0; i < grid6.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid6["tik6", i].Value))
                    {
                        dsc = dsc + "-" + grid6["description6", i].Value.ToString();
                    }
                }
                report["tools"] = dsc;
                string dsc1;
                dsc1 = "";

                // The zaher variable collects the ticked descriptions of grid1, 2, 3, 4, 5 and 8,
                // in that order, into one "-"-prefixed string. It follows the same rule as tools,
                // and unticked or null tick cells are skipped.
                for (i = 0; i < grid1.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid1["tik1", i].Value))
                    {
                        dsc1 = dsc1 + "-" + grid1["description1", i].Value.ToString();
                    }
                }
                for (i = 0; i < grid2.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid2["tik2", i].Value))
                    {
                        dsc1 = dsc1 + "-" + grid2["description2", i].Value.ToString();
                    }
                }
                for (i = 0; i < grid3.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid3["tik3", i].Value))
                    {
                        dsc1 = dsc1 + "-" + grid3["description3", i].Value.ToString();
                    }
                }
                for (i = 0; i < grid4.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid4["tik4", i].Value))
                    {
                        dsc1 = dsc1 + "-" + grid4["description4", i].Value.ToString();
                    }
                }
                for (i = 0; i < grid5.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid5["tik5", i].Value))
                    {
                        dsc1 = dsc1 + "-" + grid5["description5", i].Value.ToString();
                    }
                }
                for (i = 0; i < grid8.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(grid8["tik8", i].Value))
                    {
                        dsc1 = dsc1 + "-" + grid8["description8", i].Value.ToString();
                    }
                }
                report["zaher"] = dsc1;
                // The three footer lines come from the first carReceptionLines row of the fpCode.
                // With no row, those variables keep whatever the template defines.
                dt3 = Public.DBManagement.MainAction.PublicSelect("select * from carReceptionLines where fpCode = " + Public.PublicVars.fpCode);
                if (dt3.Rows.Count > 0)
                {
                    report["line1"] = dt3.Rows[0]["line1"];
                    report["line2"] = dt3.Rows[0]["line2"];
                    report["line3"] = dt3.Rows[0]["line3"];
                }


                // Opens the report preview with this form as owner.
                viewer.Report.Show(this);

            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

    }
}
