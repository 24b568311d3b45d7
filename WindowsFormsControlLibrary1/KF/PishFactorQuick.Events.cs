/*
 * Handles the control's UI events: grid selection by mouse and arrow keys, per-column keystroke
 * filtering for numeric entry, a live contact search grid, a description list, and a set of print
 * layouts. Each layout button first saves its layout name as printType in the settingkharidForoosh
 * row for fpCode1, inserting the row if none exists. It then calls DefineDefaultPrint so the check
 * marks match the saved value, and previews the record whose pk2 sits in grid2's current row.
 * toolStripButton14 reads the saved printType back and replays the matching button, so the save
 * path and this replay must use the same stored strings.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;

#endregion

namespace WindowsFormsControlLibrary1.KF
{
    public partial class PishFactorQuick : UserControl
    {
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
        }

        private void grid2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void grid2_MouseClick(object sender, MouseEventArgs e)
        {
            // Re-runs the grid2 selection logic for whatever row is current after the click.
            Grid2_Select();
        }

        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the vertical arrow keys re-run the selection; other keys such as Enter or Tab
            // leave it alone.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                Grid2_Select();
        }

        private void grid1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Filters typed characters by the column named in wichCol, and only while d is true.
        /// Setting Handled to true drops the key. Code 8 is backspace and 46 is '.', so quantity
        /// columns accept decimals while price columns accept only whole digits. char.IsNumber also
        /// accepts non-ASCII numerals such as Arabic-Indic digits. The blocks are independent ifs,
        /// but wichCol holds a single value, so at most one column branch applies (takhfifprice
        /// splits by row type). A wichCol value not listed here leaves every key unfiltered.
        /// </summary>
        private void PishFactorQuick_KeyPress(object sender, KeyPressEventArgs e)
        {
            // For "nothing" the key is explicitly left unhandled, so any character passes.
            if (wichCol == "nothing")
            {
                if (d == true)
                {
                    e.Handled = false;
                }
            }

            // Example: with d true, typing 'a' fails all three tests and is discarded, '5' passes
            // IsNumber, and '.' passes the 46 test.
            if (wichCol == "bigunitquantity")
            {
                if (d == true)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != 46)
                        e.Handled = true;
                }
            }

            if (wichCol == "littleunitquantity")
            {
                if (d == true)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != 46)
                        e.Handled = true;
                }
            }

            // All three totalprice columns and uniqprice use the same whole-number rule: digits
            // and backspace only, with no decimal point.
            if (wichCol == "uniqprice")
            {
                if (d == true)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                        e.Handled = true;
                }
            }
            if (wichCol == "totalprice1")
            {
                if (d == true)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                        e.Handled = true;
                }
            }
            if (wichCol == "totalprice2")
            {
                if (d == true)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                        e.Handled = true;
                }
            }
            if (wichCol == "totalprice3")
            {
                if (d == true)
                {
                    if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                        e.Handled = true;
                }
            }

            // The allowed characters for takhfifprice depend on the takhfiftype cell of grid1's
            // current row. For type "1" only digits and backspace are allowed.
            if (wichCol == "takhfifprice")
            {
                if (grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                {
                    if (d == true)
                    {
                        if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                            e.Handled = true;
                    }
                }
            }
            // For type "2", '.' is also accepted, so a fractional value can be typed. Any other
            // takhfiftype value leaves the key unfiltered.
            if (wichCol == "takhfifprice")
            {
                if (grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value.ToString() == "2")
                {
                    if (d == true)
                    {
                        if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != 46)
                            e.Handled = true;
                    }
                }
            }
        }

        private void familyTxt_ImeModeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each of the three search boxes rebuilds grid4 on every keystroke, so the result list
        /// always follows the current text.
        /// </summary>
        private void nameTxt_TextChanged(object sender, EventArgs e)
        {
            Grid4_Refresh();
        }

        private void familyTxt_TextChanged(object sender, EventArgs e)
        {
            Grid4_Refresh();
        }

        private void companyTxt_TextChanged(object sender, EventArgs e)
        {
            Grid4_Refresh();
        }

        /// <summary>
        /// Return takes the highlighted contact. Up on the first row moves focus back to the search
        /// box recorded in wichContactTxt, which lets the user leave the grid from the top.
        /// </summary>
        private void grid4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Grid4_Select();
            }
            if (e.KeyCode == Keys.Up)
            {
                // Up on any row other than the first falls through to the grid's normal row
                // movement.
                if (grid4.CurrentCell.RowIndex == 0)
                {
                    // Only "name", "family" and "company" are recognised. Any other wichContactTxt
                    // value leaves focus in grid4.
                    if (wichContactTxt == "name")
                    {
                        nameTxt.Focus();
                    }
                    if (wichContactTxt == "family")
                    {
                        familyTxt.Focus();
                    }
                    if (wichContactTxt == "company")
                    {
                        companyTxt.Focus();
                    }
                }
            }
        }




        private void radDropDownList1_Enter(object sender, EventArgs e)
        {
            // Moving into the drop-down hides the contact result grid so it no longer covers the
            // form.
            grid4.Visible = false;
        }

        private void grid4_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click picks the row, the same as pressing Return in grid4_KeyDown.
            Grid4_Select();
        }

        private void grid4_KeyUp(object sender, KeyEventArgs e)
        {
        }


        /// <summary>
        /// RowEnter is raised before the entered row becomes current, so the row is read through
        /// e.RowIndex rather than CurrentCell. The null and empty checks keep blank rows, such as a
        /// new entry row, away from Convert.ToInt64, which would throw on an empty string. The side
        /// bar is loaded for the row's kalaPK at the date shown in calendar2.
        /// </summary>
        private void grid1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (grid1["kalaPK", e.RowIndex].Value != null)
                if (grid1["kalaPK", e.RowIndex].Value.ToString() != string.Empty)
                    GetSideBarInformation(Convert.ToInt64(grid1["kalaPK", e.RowIndex].Value), calendar2.GetDate());
        }



        private void textBox1_Enter(object sender, EventArgs e)
        {
            // The box turns yellow while it has focus, and textBox1_Leave turns it back to white.
            textBox1.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = System.Drawing.Color.White;
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            // Same focus highlight as textBox1.
            textBox2.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = System.Drawing.Color.White;
        }


        /// <summary>
        /// Fills grid5 from descriptionMNG rows tagged 'pishfactorforoosh' for PublicVars.fpCode,
        /// sorted by title.
        /// </summary>
        private void Grid5_Refresh()
        {
            // Clearing first keeps the rebuild from stacking onto rows left by an earlier refresh.
            grid5.Rows.Clear();
            DataTable dt = new DataTable();
            dt =
                MainAction.PublicSelect(
                    "select * from descriptionMNG where source = 'pishfactorforoosh' and fpcode = " +
                    PublicVars.fpCode + " order by title");
            // If no descriptions exist the grid stays empty, without even the placeholder row.
            if (dt.Rows.Count > 0)
            {
                // One extra row is reserved at index 0 for a placeholder with pk 0. Data rows are
                // therefore shifted down by one. Example: 3 descriptions give 4 grid rows, and
                // grid row 2 shows data row 1.
                grid5.Rows.Add(dt.Rows.Count + 1);
                // The pk 0 entry stands for choosing no description text.
                grid5["pk5", 0].Value = 0;
                grid5["title5", 0].Value = "بدون متن";
                // The loop bound is Count + 1 because grid indexes run one ahead of the table
                // indexes.
                for (int i = 1; i < dt.Rows.Count + 1; i++)
                {
                    grid5["pk5", i].Value = dt.Rows[i - 1]["pk"];
                    grid5["title5", i].Value = dt.Rows[i - 1]["title"];

                }
            }
            dt.Dispose();
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            // Opens the description manager for the same source string that Grid5_Refresh filters
            // on.
            var f = new DescriptionMngDef("pishfactorforoosh");
            f.ShowDialog();
            // ShowDialog blocks until the manager closes, so this reload picks up any titles added
            // or removed there.
            Grid5_Refresh();
        }

        private void grid5_MouseClick(object sender, MouseEventArgs e)
        {
            // Re-runs the grid5 selection for the row that is current after the click.
            Grid5_Select();
        }

        private void grid5_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the arrow keys re-run the selection, as in grid2_KeyDown.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                Grid5_Select();
        }

        /// <summary>
        /// Saves simplea5portrate as the default layout for fpCode1, then previews the current
        /// grid2 record with it.
        /// </summary>
        private void simpleA5PortratePrintBtn_Click(object sender, EventArgs e)
        {
            // The save and the preview are in separate try blocks. A failure while saving the
            // setting is ignored and does not stop the preview.
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + fpCode1);
                // With no settings row for fpCode1, a fresh one is built after Reset and inserted.
                // Otherwise only printType is overwritten and printCustomizePK is set back to 0.
                if (dt.Rows.Count < 1)
                {
                    MainDB.SettingKharidForoosh.Reset();
                    // Stored in lower case, which matches DefineDefaultPrint's lowercased
                    // comparison and toolStripButton14's exact comparison.
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea5portrate";
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
                    MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    MainAction.PublicIUD(
                        "update settingkharidForoosh set printType = 'simplea5portrate',printCustomizePK = 0 where fpCode = " +
                        fpCode1);
                }
                // Refreshes the check marks from the stored row, so the menu shows the layout just
                // saved.
                DefineDefaultPrint();
            }
            catch
            {
            }

            try
            {
                // Previews the record whose pk2 is in grid2's current row. Of all the preview
                // calls in this handler group, this one alone passes true in the ninth argument;
                // the others pass false.
                Class1.PrintFactorSimpleA5Portrate(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), "preview", fpCode1, "mainformfactor", 1,
                false, 0, "", true, "defPrinter");
            }
            catch (Exception ex)
            {
                // Preview errors, including a missing current row or an empty pk2, are shown to
                // the user rather than ignored.
                MessageBox.Show(ex.Message);
            }
        }

        private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the watermark settings for this layout, passing this control's Name together
            // with the layout key.
            var frm = new SettingPrintWatermark(Name, "simplea5portrate");
            frm.ShowDialog();
        }


        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Opens the header settings keyed by the same layout name that is stored as printType.
            var frm = new SettingPrintHeader("simplea5portrate");
            frm.ShowDialog();
        }


        private void ضخصیسازیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the print designer on the layout's template file under the application's
            // print\KharidForoosh folder.
            var f = new Public.PrintCustomize.PCMain2("factor", "simplea5portrate",
                Application.StartupPath + "\\print\\KharidForoosh\\",
                "simplea5portrate.mrt", 0);
            f.ShowDialog();
        }




        /// <summary>
        /// Same save-then-preview sequence as simpleA5PortratePrintBtn_Click, for the layout stored
        /// as simplea5portratewithserial.
        /// </summary>
        private void simpleA5PortratePrintWithSerialBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                    MainDB.SettingKharidForoosh.Reset();
                    // This value must match toolStripButton14's case-sensitive comparison exactly,
                    // or the default print button will not replay this layout.
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea5portratewithserial";
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
                    MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    MainAction.PublicIUD(
                        "update settingkharidForoosh set printType = 'simplea5portratewithserial',printCustomizePK = 0 where fpCode = " +
                        fpCode1);
                }
                DefineDefaultPrint();
            }
            catch
            {
            }

            try
            {
                // Previews with the serial variant of the A5 layout for the record in grid2's
                // current row.
                Class1.PrintFactorSimpleA5PortrateWithSerial(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), "preview", fpCode1, "mainformfactor", 1,
                false, 0, "", false, "defPrinter");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void تنظیمپسزمینهToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // The watermark key matches the stored printType for this layout.
            var frm = new SettingPrintWatermark(Name, "simplea5portratewithserial");
            frm.ShowDialog();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            // The header settings for this layout are keyed as a5portratewithserial, which differs
            // from the stored printType string.
            var frm = new SettingPrintHeader("a5portratewithserial");
            frm.ShowDialog();
        }

        private void شخصیسازیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The template file name here is mixed case, unlike the lower-case printType value.
            var f = new Public.PrintCustomize.PCMain2("factor", "simplea5portrateWithSerial",
                Application.StartupPath + "\\print\\KharidForoosh\\",
                "simplea5portrateWithSerial.mrt", 0);
            f.ShowDialog();
        }




        /// <summary>
        /// Same save-then-preview sequence for the layout stored as
        /// simplea5portratewithseriallandscape.
        /// </summary>
        private void simpleA5PortrateWithSerialBtnLandScape1_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                    MainDB.SettingKharidForoosh.Reset();
                    // The longest stored name. DefineDefaultPrint and toolStripButton14 both
                    // compare against this exact spelling.
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea5portratewithseriallandscape";
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
                    MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    MainAction.PublicIUD(
                        "update settingkharidForoosh set printType = 'simplea5portratewithseriallandscape',printCustomizePK = 0 where fpCode = " +
                        fpCode1);
                }
                DefineDefaultPrint();
            }
            catch
            {
            }

            try
            {
                // Previews the landscape serial layout for the record in grid2's current row.
                Class1.PrintFactorSimpleA5PortrateWithSerialLandscape(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), "preview", fpCode1, "mainformfactor", 1,
                false, 0, "", false, "defPrinter");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void تنظیمپسزمینهToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            var frm = new SettingPrintWatermark(Name, "simplea5portratewithseriallandscape");
            frm.ShowDialog();
        }


        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            // Header settings for this layout use the key a5portratewithseriallandscape, without
            // the leading "simple".
            var frm = new SettingPrintHeader("a5portratewithseriallandscape");
            frm.ShowDialog();
        }

        private void شخصیسازیToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the designer on the landscape serial template in the shared KharidForoosh
            // print folder.
            var f = new Public.PrintCustomize.PCMain2("factor", "simplea5portrateWithSerialLandScape",
                Application.StartupPath + "\\print\\KharidForoosh\\",
                "simplea5portrateWithSerialLandScape.mrt", 0);
            f.ShowDialog();
        }
 


        /// <summary>
        /// Same save-then-preview sequence for the layout stored as daraeea4landscape.
        /// </summary>
        private void daraeeA4LandscapePrintBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                    MainDB.SettingKharidForoosh.Reset();
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "daraeea4landscape";
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
                    MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    MainAction.PublicIUD(
                        "update settingkharidForoosh set printType = 'daraeea4landscape',printCustomizePK = 0 where fpCode = " +
                        fpCode1);
                }
                DefineDefaultPrint();
            }
            catch
            {
            }

            try
            {
                // Previews with the daraeea4landscape layout for the current grid2 record.
                Class1.PrintFactorDaraeeA4Landscape(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), "preview", fpCode1, "mainformfactor", 1,
                false, 0, "", false, "defPrinter");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void تنظیمپسزمینهToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The watermark, header and designer handlers for this layout all use the same key as
            // the stored printType.
            var frm = new SettingPrintWatermark(Name, "daraeea4landscape");
            frm.ShowDialog();
        }

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            var frm = new SettingPrintHeader("daraeea4landscape");
            frm.ShowDialog();
        }

        private void شخصیسازیToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            var f = new Public.PrintCustomize.PCMain2("factor", "daraeea4landscape",
                Application.StartupPath + "\\print\\KharidForoosh\\",
                "daraeea4landscape.mrt", 0);
            f.ShowDialog();
        }




        /// <summary>
        /// Same save-then-preview sequence for the layout stored as simplea4portrate.
        /// </summary>
        private void simpleA4PortratePrintBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                    MainDB.SettingKharidForoosh.Reset();
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea4portrate";
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
                    MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    MainAction.PublicIUD(
                        "update settingkharidForoosh set printType = 'simplea4portrate',printCustomizePK = 0 where fpCode = " +
                        fpCode1);
                }
                DefineDefaultPrint();
            }
            catch
            {
            }

            try
            {
                // Previews with the simplea4portrate layout for the current grid2 record.
                Class1.PrintFactorSimpleA4Portrate(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), "preview", fpCode1, "mainformfactor", 1,
                false, 0, "", false, "defPrinter");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void تنظیمپسزمینهToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            var frm = new SettingPrintWatermark(Name, "simplea4portrate");
            frm.ShowDialog();
        }


        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            var frm = new SettingPrintHeader("simplea4portrate");
            frm.ShowDialog();
        }


        private void شخصیسازیToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Opens the designer on simplea4portrate.mrt in the shared print folder.
            var f = new Public.PrintCustomize.PCMain2("factor", "simplea4portrate",
                Application.StartupPath + "\\print\\KharidForoosh\\",
                "simplea4portrate.mrt", 0);
            f.ShowDialog();
        }


        /// <summary>
        /// The work is delegated to simplea4Landscape2. Its preview call has no catch of its own,
        /// so preview errors surface here as a message box.
        /// </summary>
        private void Simplea4LandscapePrint2_Click(object sender, EventArgs e)
        {
            try
            {
                simplea4Landscape2();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other layout handlers, this one lets preview exceptions propagate to its
        /// caller. Only the settings save is guarded inside it.
        /// </summary>
        private void simplea4Landscape2()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                    MainDB.SettingKharidForoosh.Reset();
                    // Stored with a capital L. DefineDefaultPrint still matches it because it
                    // lowercases before comparing to simplea4landscape2. toolStripButton14
                    // compares without lowercasing, so it needs exactly this spelling.
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea4Landscape2";
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
                    MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    MainAction.PublicIUD(
                        "update settingkharidForoosh set printType = 'simplea4Landscape2',printCustomizePK = 0 where fpCode = " +
                        fpCode1);
                }
                DefineDefaultPrint();
            }
            catch
            {
            }

            // Runs only after the settings block, whether or not saving succeeded.
            Class1.PrintFactorSimpleA4Landscape2(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), "preview", fpCode1, "mainformfactor", 1,
                false, 0, "", false, "defPrinter");
        }

        private void تنظیمپسزمینهToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // The watermark and header settings use the all-lowercase key simplea4landscape2.
            var frm = new SettingPrintWatermark(Name, "simplea4landscape2");
            frm.ShowDialog();
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            var frm = new SettingPrintHeader("simplea4landscape2");
            frm.ShowDialog();
        }

        private void شخصیسازیToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // The designer is opened with the mixed-case name simplea4Landscape2 and its .mrt
            // template.
            var f = new Public.PrintCustomize.PCMain2("factor", "simplea4Landscape2",
                Application.StartupPath + "\\print\\KharidForoosh\\",
                "simplea4Landscape2.mrt", 0);
            f.ShowDialog();
        }
        /// <summary>
        /// Saves printcustomize as the default, then opens the custom print screen for the current
        /// grid2 record.
        /// </summary>
        private void PrintCustomizeBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + fpCode1);
                if (dt.Rows.Count < 1)
                {
                    MainDB.SettingKharidForoosh.Reset();
                    // Unlike the fixed layouts, printCustomizePK is not assigned here. An update
                    // keeps the existing value, and an insert keeps whatever Reset leaves.
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "printcustomize";
                    MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
                    MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
                }
                else
                {
                    MainAction.PublicIUD(
                        "update settingkharidForoosh set printType = 'printcustomize' where fpCode = " + fpCode1);
                }
                DefineDefaultPrint();
            }
            catch
            {
            }

            try
            {
                // The custom print screen takes the source name publicFactor and the grid2 record
                // key. Failures are shown in a message box.
                var f = new Public.PrintCustomize.PCMain("publicFactor", Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value));
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Syncs the seven layout check marks with the stored printType for fpCode1. Only the first
        /// returned row is used.
        /// </summary>
        private void DefineDefaultPrint()
        {
            DataTable dt = new DataTable();
            dt =
                MainAction.PublicSelect(
                    "select depoOutPrintSelect,printType from settingKharidForoosh where fpCode = " + fpCode1);
            // With no settings row the marks are left as they were, not cleared.
            if (dt.Rows.Count > 0)
            {
                // All marks are cleared first, so at most one ends up checked. A printType that
                // matches none of the seven leaves them all unchecked.
                simpleA5PortrateBtn.Checked = false;
                simpleA5PortrateWithSerialBtn.Checked = false;
                simpleA5PortrateWithSerialBtnLandScape.Checked = false;
                daraeeA4LandscapeBtn.Checked = false;
                simpleA4PortrateBtn.Checked = false;
                Simplea4Landscape2.Checked = false;
                PrintCustomizeBtn.Checked = false;
                // Comparisons lowercase the stored value. For example, simplea4Landscape2 becomes
                // simplea4landscape2 and checks Simplea4Landscape2.
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portrate")
                {
                    simpleA5PortrateBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portratewithserial")
                {
                    simpleA5PortrateWithSerialBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea5portratewithseriallandscape")
                {
                    simpleA5PortrateWithSerialBtnLandScape.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "daraeea4landscape")
                {
                    daraeeA4LandscapeBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea4portrate")
                {
                    simpleA4PortrateBtn.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "simplea4landscape2")
                {
                    Simplea4Landscape2.Checked = true;
                }
                if (dt.Rows[0]["printType"].ToString().ToLower() == "printcustomize")
                {
                    PrintCustomizeBtn.Checked = true;
                }
            }
        }

        /// <summary>
        /// Replays the saved default layout for the current record by triggering that layout's own
        /// print button. Any exception is ignored silently.
        /// </summary>
        private void toolStripButton14_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Nothing is printed when grid1 has no rows or when fpCode1 has no settings row.
                if (grid1.Rows.Count < 1)
                {
                    return;
                }

                DataTable dt1 = new DataTable();
                dt1 = MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + fpCode1);
                if (dt1.Rows.Count < 1)
                {
                    return;
                }
                // These comparisons are exact and case-sensitive, so each one must match the
                // spelling its button saves. Only the printcustomize branch lowercases first.
                if (dt1.Rows[0]["printType"].ToString() == "simplea5portrate")
                {
                    // Printing is skipped while status is "new" in every branch.
                    if (status != "new")
                    {
                        // PerformClick runs the full click handler, so the same printType is saved
                        // again and the check marks refreshed before the preview.
                        simpleA5PortratePrintBtn.PerformClick();
                    }
                }
                if (dt1.Rows[0]["printType"].ToString() == "simplea5portratewithserial")
                {
                    if (status != "new")
                    {
                        simpleA5PortratePrintWithSerialBtn.PerformClick();
                    }
                }
                if (dt1.Rows[0]["printType"].ToString() == "simplea5portratewithseriallandscape")
                {
                    if (status != "new")
                    {
                        simpleA5PortrateWithSerialBtnLandScape1.PerformClick();
                    }
                }
                if (dt1.Rows[0]["printType"].ToString() == "daraeea4landscape")
                {
                    if (status != "new")
                    {
                        daraeeA4LandscapePrintBtn.PerformClick();
                    }
                }
                if (dt1.Rows[0]["printType"].ToString() == "simplea4portrate")
                {
                    if (status != "new")
                    {
                        simpleA4PortratePrintBtn.PerformClick();
                    }
                }
                if (dt1.Rows[0]["printType"].ToString() == "simplea4Landscape2")
                {
                    if (status != "new")
                    {
                        // The exact string simplea4Landscape2 is required here because, unlike
                        // DefineDefaultPrint, this branch does no lowercasing.
                        Simplea4LandscapePrint2.PerformClick();
                    }
                }

                if (dt1.Rows[0]["printType"].ToString().ToLower() == "printcustomize")
                {
                    if (status != "new")
                    {
                        // The custom layout calls PrintCustomize directly with the grid2 record
                        // key rather than clicking PrintCustomizeBtn, so neither the settings save
                        // nor PCMain runs on this path.
                        PrintCustomize(Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value), "preview",
                        "defPrinter");
                    }
                }
            }
            catch
            {
            }
        }
    }
}
