/*
 * Handles the printing, profit-and-loss and lookup actions of the invoice form, working from the
 * grid's current row (its kalaPK column), the factorType field and the invoice picked in
 * comboBox2, whose primary key is read from combo2PK at the same index. The print-menu handlers
 * first save their layout name into the settingKharidForoosh row for Public.PublicVars.fpCode,
 * either inserting the row or updating it, and reset printCustomizePK to 0. They then call
 * DefineDefaultPrint and preview the selected invoice. toolStripButton14_ButtonClick later reads
 * that saved printType back and replays the matching print button, or calls PrintCustomize for a
 * saved custom layout. The other handlers filter grid rows by typed text, total profit or loss
 * through Public.CommonHelpers.SZCalc, and open the price-history, search, product-card and names
 * dialogs.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Net.Mail;
using Telerik.WinControls.UI;
using DevComponents.DotNetBar;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        #region // سودوزیان
        /// <summary>
        /// Finds the price this customer last got for the current row's product in three queries.
        /// First it takes the latest header date, then the latest time on that date, then the
        /// uniqPrice of the lines at that exact date and time. Only the first row's price is shown.
        /// The factorType groups the invoice types that are searched, and a factorType outside both
        /// groups leaves dt empty, so nothing is shown.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();

                // Throws when grid1 has no current cell, and the catch below then ends the handler
                // silently.
                long kalaPK = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                // comboBox1.Tag holds the customer key chosen in the customer combo.
                long customerPK = Convert.ToInt64(comboBox1.Tag);

                if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani")
                {
                    dt = Public.DBManagement.MainAction.PublicSelect("SELECT MAX(FactorHeader.date) AS date FROM factorHeader INNER JOIN " +
                                      "FactorBody ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = " + kalaPK + ") AND (FactorHeader.customerPK = " + customerPK + ") AND " +
                                      "(FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'pamani')");
                }

                if (factorType == "kharid" || factorType == "bforoosh" || factorType == "damani")
                {
                    dt = Public.DBManagement.MainAction.PublicSelect("SELECT MAX(FactorHeader.date) AS date FROM factorHeader INNER JOIN " +
                                    "FactorBody ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = " + kalaPK + ") AND (FactorHeader.customerPK = " + customerPK + ") AND " +
                                    "(FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani')");
                }

                if (dt.Rows.Count < 1)
                { }
                else
                {
                    DataTable dt2 = new DataTable();
                    // Single quotes are doubled because the date is placed inside a quoted SQL
                    // literal in the next query.
                    string lastDate = dt.Rows[0]["date"].ToString().Replace("'", "''");

                    if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani")
                    {
                        dt2 = Public.DBManagement.MainAction.PublicSelect("SELECT MAX(FactorHeader.time) AS time " +
                            " FROM FactorBody INNER JOIN FactorHeader ON FactorBody.headerCode = FactorHeader.pk " +
                            " WHERE (FactorBody.productPK = " + kalaPK + ") AND (FactorHeader.customerPK = " + customerPK + ") AND " +
                            " (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'pamani')" +
                            " AND (FactorHeader.date = '" + lastDate + "')");
                    }

                    if (factorType == "kharid" || factorType == "bforoosh" || factorType == "damani")
                    {
                        dt2 = Public.DBManagement.MainAction.PublicSelect("SELECT MAX(FactorHeader.time) AS time " +
                            " FROM FactorBody INNER JOIN FactorHeader ON FactorBody.headerCode = FactorHeader.pk " +
                            " WHERE (FactorBody.productPK = " + kalaPK + ") AND (FactorHeader.customerPK = " + customerPK + ") AND " +
                            " (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani')" +
                            " AND (FactorHeader.date = '" + lastDate + "')");
                    }

                    if (dt2.Rows.Count < 1)
                    { }
                    else
                    {
                        DataTable dt3 = new DataTable();
                        // Quotes are doubled in the same way because the time is embedded as a
                        // literal in the price query.
                        string lastTime = dt2.Rows[0]["time"].ToString().Replace("'", "''");

                        if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani")
                        {
                            dt3 = Public.DBManagement.MainAction.PublicSelect("SELECT FactorBody.uniqPrice" +
                            " FROM FactorBody INNER JOIN  FactorHeader ON FactorBody.headerCode = FactorHeader.pk " +
                            " WHERE (FactorBody.productPK = " + kalaPK + ") AND (FactorHeader.customerPK = " + customerPK + ") AND " +
                            " (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'pamani') AND (FactorHeader.date = '" + lastDate + "') AND " +
                            " (FactorHeader.time = '" + lastTime + "')");
                        }

                        if (factorType == "kharid" || factorType == "bforoosh" || factorType == "damani")
                        {
                            dt3 = Public.DBManagement.MainAction.PublicSelect("SELECT FactorBody.uniqPrice" +
                            " FROM FactorBody INNER JOIN  FactorHeader ON FactorBody.headerCode = FactorHeader.pk " +
                            " WHERE (FactorBody.productPK = " + kalaPK + ") AND (FactorHeader.customerPK = " + customerPK + ") AND " +
                            " (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani') AND (FactorHeader.date = '" + lastDate + "') AND " +
                            " (FactorHeader.time = '" + lastTime + "')");
                        }

                        if (dt3.Rows.Count < 1)
                        { }
                        else
                        {
                            // When several lines share the same latest date and time, only the
                            // first row returned is displayed.
                            MessageBox.Show(Public.CommonHelpers.money(dt3.Rows[0]["uniqPrice"].ToString()), "آخرین قیمت این مشتری", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }

                // Only dt is disposed here; dt2 and dt3 are left to the garbage collector.
                dt.Dispose();
            }
            catch { }

            return;
        }

        #endregion

        /// <summary>
        /// Filters grid rows as the user types into the search box. Empty text shows every row
        /// again.
        /// </summary>
        private void toolStripButton10_TextChanged(object sender, EventArgs e)
        {
            if (toolStripButton10.Text == String.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // The else branch guarantees the text is not empty, so Length - 1 is a valid index
                // for checking the last character.
                if (toolStripButton10.Text.Substring(toolStripButton10.Text.Length - 1, 1) == "ی")
                {
                    // Setting Text raises TextChanged again. On that second call the last
                    // character no longer matches, so the replacement runs once and the filtering
                    // is done by the nested call before this one continues.
                    toolStripButton10.Text = toolStripButton10.Text.Replace("ی", "ي");
                    // Moves the caret past the end of the text so typing continues after the
                    // replaced character.
                    toolStripButton10.Select(toolStripButton10.Text.Length, 1);
                }

                // The loop stops one short, so the last grid row keeps its current visibility. An
                // empty product, depot, serial or unit is read as an empty string.
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    // الگوریتم جست و جوی کالا از روی نام ترکیب و واحد کالا
                    if (Convert.ToString(grid1["product", i].Value).Contains(toolStripButton10.Text.Trim())
                        || Convert.ToString(grid1["depo", i].Value).Contains(toolStripButton10.Text.Trim())
                        || Convert.ToString(grid1["serial", i].Value).Contains(toolStripButton10.Text.Trim())
                        || Convert.ToString(grid1["unit", i].Value).Contains(toolStripButton10.Text.Trim()) == true)
                    {
                        // A row stays visible when any of the four columns contains the trimmed
                        // text; the match is case-sensitive. Example: typing "ab" keeps a row
                        // whose product is "xaby". Text made only of spaces trims to "", which
                        // every value contains, so all rows checked show.
                        grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }
            }
        }

        #region // متدهای اتصال بند بازاریاب
        /// <summary>
        /// Pressing Down or Enter in this box moves focus on to the customer combo.
        /// </summary>
        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                comboBox1.Focus();
            }
        }

        #region // محاسبه سود وزیان
        /// <summary>
        /// Recomputes the whole invoice's profit or loss whenever a totalPrice3 cell changes, and
        /// only on a foroosh invoice while dontDoActions is false. Setting dontDoActions to true
        /// stops the recalculation during bulk grid updates.
        /// </summary>
        private void grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dontDoActions == false)
            {
                if (factorType == "foroosh")
                {
                    // The column name is lowered before the compare, so a column named totalPrice3
                    // matches.
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                    {
                        // label21.Tag acts as the running total. It is reset to 0 here so that an
                        // earlier result is not added again.
                        label21.Tag = 0;
                        label21.Text = "0";
                        // The loop stops at Rows.Count - 1, so the last grid row is left out of
                        // the total.
                        for (int i = 0; i < grid1.Rows.Count - 1; i++)
                        {
                            // Each row adds SZCalc's result for its depot, product, quantity and
                            // totalPrice2 at the invoice date. The date is built as calendar2's
                            // date, a space and calendar2.Tag.
                            label21.Tag = Convert.ToDouble(label21.Tag) + Public.CommonHelpers.SZCalc(false,
                                Convert.ToInt64(grid1["anbarPK", i].Value),
                                Convert.ToInt64(grid1["kalaPK", i].Value),
                                Convert.ToDouble(grid1["quan", i].Value),
                                Convert.ToDouble(grid1["totalPrice2", i].Value),
                                calendar2.GetDate() + " " + calendar2.Tag, "foroosh");
                        }

                        // The amount in nTextBox2 is subtracted after all rows are added. Example:
                        // rows giving 500 and -200 with 100 in the box leave 200, which is shown
                        // in green.
                        label21.Tag = Convert.ToDouble(label21.Tag) - Convert.ToDouble(nTextBox2.SimpleText);

                        // Exactly one of the three checks below matches a number, so label21
                        // always gets its final text and colour here and the "0" set earlier is
                        // overwritten.
                        if (Convert.ToDouble(label21.Tag) > 0)
                        {
                            label21.Text = Public.CommonHelpers.money(label21.Tag.ToString()) + "   سود";
                            label21.ForeColor = Color.Green;
                        }

                        if (Convert.ToDouble(label21.Tag) < 0)
                        {
                            label21.Text = Public.CommonHelpers.money(label21.Tag.ToString()) + "   زیان";
                            label21.ForeColor = Color.Red;
                        }

                        if (Convert.ToDouble(label21.Tag) == 0)
                        {
                            label21.ForeColor = Color.Black;
                            label21.Text = "فاقد سود و زیان";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the profit or loss of the current grid row alone, using the same SZCalc arguments
        /// as the invoice total but without subtracting nTextBox2. A positive result gets the
        /// profit word and a negative one the loss word. Zero gets its own message.
        /// </summary>
        private void سودیازیاناینخطToolStripMenuItem_Click(object sender, EventArgs e)
        {
            double profitOrLose = Public.CommonHelpers.SZCalc(false,
                Convert.ToInt64(grid1["anbarPK", grid1.CurrentCell.RowIndex].Value),
                Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value),
                Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value),
                Convert.ToDouble(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value),
                calendar2.GetDate() + " " + calendar2.Tag, "foroosh");

            if (profitOrLose > 0)
            {
                MessageBox.Show(Public.CommonHelpers.money(profitOrLose.ToString()) + "   سود");
            }

            if (profitOrLose < 0)
            {
                MessageBox.Show(Public.CommonHelpers.money(profitOrLose.ToString()) + "   زیان");
            }
            if (profitOrLose == 0)
            {
                MessageBox.Show("فاقد سود و زیان");
            }
        }
        #endregion

        #region واکشی قیمت های آخر
        /// <summary>
        /// Opens Last7KF for the current row's product with both flags true. The two handlers
        /// further down pass true,false and false,true instead. Any failure, such as no current
        /// cell, is ignored.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            try
            {
                Public.Last7KF f = new Public.Last7KF(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), true, true);
                f.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Hands the whole grid to the shared Excel export helper.
        /// </summary>
        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            Public.CommonHelpers.ExportToExcel(grid1);
        }

        private void grid1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        #endregion

        #region // مدیریت تنظیمات چاپ
        /// <summary>
        /// Renumbers the row-number column after a header click, because the click can reorder the
        /// rows.
        /// </summary>
        private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SetRowNo(); // شماره ردیف گرید
        }

        #region ///////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Prints through the layout saved for this fpCode. A printCustomizePK of 0 opens the
        /// PCMain designer for "CylaNoFactor". Otherwise the printCustomize row's file name picks
        /// a routine: the built-in names go to fixed print methods, and any other file is written
        /// to the temp folder, printed and then deleted. When no settings row exists, nothing is
        /// printed.
        /// </summary>
        private void PrintCustomize(long factorPK, string printType, string fileType, string printerName)
        {
            // The settings row for the current fpCode decides which layout is used. The row from
            // the printCustomize table, which holds the file, is looked up only when this row
            // points at a template.
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);

            if (dt.Rows.Count > 0)
            {
                // printCustomizePK 0 means no saved template, so the designer dialog opens in
                // place of printing.
                if (Convert.ToInt64(dt.Rows[0]["printcustomizePK"]) == 0)
                {
                    // حالت پیش فرض که قبلا تعریف شده بوده
                    Public.PrintCustomize.PCMain f = new Public.PrintCustomize.PCMain("CylaNoFactor", factorPK);
                    f.ShowDialog();
                }
                else
                {
                    DataTable dtPC = new DataTable();
                    // When the chosen template row no longer exists, the user picks one in the dialog.
                    dtPC = Public.DBManagement.MainAction.PublicSelect("select * from printCustomize where pk= " + Convert.ToInt64(dt.Rows[0]["printCustomizePK"]) + " and fpCode = " + Public.PublicVars.fpCode);
                    if (dtPC.Rows.Count == 0)
                    {
                        // The method returns here without reaching the disposals at the end.
                        Public.PrintCustomize.PCMain f = new Public.PrintCustomize.PCMain("CylaNoFactor", factorPK);
                        f.ShowDialog();
                        return;
                    }

                    // الان باید چاپ روی فایل سفارشی اورد بشه
                    if (dtPC.Rows[0]["fileName"].ToString().ToLower() == "simplea5portrate.mrt")
                    {
                        // Each built-in file name is compared in lower case and routed to its
                        // fixed print method. These calls pass true and the saved
                        // printCustomizePK, while the plain menu previews below pass false and 0.
                        Public.CommonHelpers.PrintFactorSimpleA5Portrate(factorPK, printType, Public.PublicVars.fpCode,
                            "mainformfactor", 1, true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                    else if (dtPC.Rows[0]["fileName"].ToString().ToLower() == "simplea5portratewithserial.mrt")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5PortrateWithSerial(factorPK, printType, Public.PublicVars.fpCode,
                           "mainformfactor", 1, true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                    else if (dtPC.Rows[0]["fileName"].ToString().ToLower() == "simplea5portratewithseriallandscape.mrt")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA5PortrateWithSerialLandscape(factorPK, printType, Public.PublicVars.fpCode,
                           "mainformfactor", 1, true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                    else if (dtPC.Rows[0]["fileName"].ToString().ToLower() == "daraeea4landscape.mrt")
                    {
                        Public.CommonHelpers.PrintFactorDaraeeA4Landscape(factorPK, printType, Public.PublicVars.fpCode,
                            "mainformfactor", 1, true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                    else if (dtPC.Rows[0]["fileName"].ToString().ToLower() == "simplea4portrate.mrt")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA4Portrate(factorPK, printType, Public.PublicVars.fpCode,
                            "mainformfactor", 1, true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                    else if (dtPC.Rows[0]["fileName"].ToString().ToLower() == "simplea4landscape2.mrt")
                    {
                        Public.CommonHelpers.PrintFactorSimpleA4Landscape2(factorPK, printType, Public.PublicVars.fpCode,
                            "mainformfactor", 1, true, Convert.ToInt64(dt.Rows[0]["printCustomizePK"]), "", false, printerName);
                    }
                    else
                    {
                        // فایل مورد مظر خودما توی ناحیه موقت مالیمون قرار میدیم
                        Public.CommonHelpers.ConvertByteToFile(Application.StartupPath + @"\temp\", dtPC.Rows[0]["filename"].ToString(), (byte[])dtPC.Rows[0]["ReportFile"]);
                        // printType  =  preview or print
                        Public.CommonHelpers.PrintCustomize(factorPK, printType, Public.PublicVars.fpCode,
                             "CylaNoFactor", 1, Application.StartupPath + @"\temp\" + dtPC.Rows[0]["fileName"].ToString(), fileType);
                        // The temporary copy is deleted right after PrintCustomize returns, so
                        // each print writes the stored bytes out again.
                        File.Delete(Application.StartupPath + @"\temp\" + dtPC.Rows[0]["fileName"].ToString());
                    }

                    dtPC.Dispose();
                }
            }

            dt.Dispose();
        }
        #endregion

        /// <summary>
        /// Replays the print action saved as the default for this fpCode. Nothing happens when the
        /// grid is empty, when there is no settings row, or while status is "new", so an unsaved
        /// invoice is never printed.
        /// </summary>
        private void toolStripButton14_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (grid1.Rows.Count < 1) { return; }

                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                if (dt.Rows.Count < 1) { return; }
                else
                {
                    // These printType compares are exact and case-sensitive. For example,
                    // "simplea4Landscape2" has to match the capital L written by
                    // simplea4Landscape2 below. Only the printcustomize check lowers the text
                    // first.
                    if (dt.Rows[0]["printType"].ToString() == "a5portrateatlaspart")
                    {
                        if (status != "new") { simpleA5PortratePrintBtnAtlasPart.PerformClick(); }
                    }
                    if (dt.Rows[0]["printType"].ToString() == "simplea5portrate")
                    {
                        if (status != "new") { simpleA5PortratePrintBtn.PerformClick(); }
                    }
                    if (dt.Rows[0]["printType"].ToString() == "simplea5portratewithserial")
                    {
                        if (status != "new") { simpleA5PortratePrintWithSerialBtn.PerformClick(); }
                    }
                    if (dt.Rows[0]["printType"].ToString() == "simplea5portratewithseriallandscape")
                    {
                        if (status != "new") { simpleA5PortrateWithSerialBtnLandScape1.PerformClick(); }
                    }
                    if (dt.Rows[0]["printType"].ToString() == "daraeea4landscape")
                    {
                        if (status != "new") { daraeeA4LandscapePrintBtn.PerformClick(); }
                    }
                    if (dt.Rows[0]["printType"].ToString() == "simplea4portrate")
                    {
                        if (status != "new") { simpleA4PortratePrintBtn.PerformClick(); }
                    }
                    if (dt.Rows[0]["printType"].ToString() == "simplea4Landscape2")
                    {
                        if (status != "new") { Simplea4LandscapePrint2.PerformClick(); }
                    }

                    if (dt.Rows[0]["printType"].ToString().ToLower() == "printcustomize")
                    {
                        if (status != "new")
                        {
                            // combo2PK is read at comboBox2.SelectedIndex. With no selection the
                            // index is -1, the lookup throws, and the catch below swallows the
                            // error.
                            PrintCustomize(combo2PK[comboBox2.SelectedIndex], "preview", "", "defPrinter");
                        }
                    }
                }
                dt.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Makes the simple A5 portrait layout the saved default and then previews the selected
        /// invoice in it.
        /// </summary>
        private void چاپToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);

                // With no settings row for this fpCode a new one is inserted. Otherwise the
                // existing one is updated. Either way printCustomizePK becomes 0, which detaches
                // any custom template.
                if (dt.Rows.Count < 1)
                {
                    Public.DBManagement.MainDB.SettingKharidForoosh.Reset();
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea5portrate";
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingKharidForoosh.Insert(Public.PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea5portrate',printCustomizePK = 0 where fpCode = " + Public.PublicVars.fpCode);
                }

                // DefineDefaultPrint runs after the save so the form reflects the new default.
                DefineDefaultPrint();
            }
            catch { }

            // This second try is separate, so the preview is still attempted when saving the
            // default fails. Its errors are shown to the user and not ignored.
            try
            {
                if (comboBox2.SelectedIndex != -1)
                {
                    Public.CommonHelpers.PrintFactorSimpleA5Portrate(combo2PK[comboBox2.SelectedIndex], "preview", Public.PublicVars.fpCode,
                       "mainformfactor", 1, false, 0, "", false, "defPrinter");
                }
                else
                {
                    MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Does the same as the A5 handler but saves and previews the daraeea4landscape layout.
        /// </summary>
        private void daraeeA4LandscapePrintBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);

                if (dt.Rows.Count < 1)
                {
                    Public.DBManagement.MainDB.SettingKharidForoosh.Reset();
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "daraeea4landscape";
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingKharidForoosh.Insert(Public.PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update settingkharidForoosh set printType = 'daraeea4landscape',printCustomizePK = 0 where fpCode = " + Public.PublicVars.fpCode);
                }
                dt.Dispose();
                DefineDefaultPrint();

            }
            catch { }

            try
            {
                if (comboBox2.SelectedIndex != -1)
                {
                    Public.CommonHelpers.PrintFactorDaraeeA4Landscape(combo2PK[comboBox2.SelectedIndex], "preview", Public.PublicVars.fpCode,
                        "mainformfactor", 1, false, 0, "", false, "defPrinter");
                }
                else
                {
                    MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Saves and previews the simplea4Landscape2 layout. Unlike the menu handlers, the preview
        /// step has no try, so an error from it goes to the caller.
        /// </summary>
        private void simplea4Landscape2()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);

                if (dt.Rows.Count < 1)
                {
                    Public.DBManagement.MainDB.SettingKharidForoosh.Reset();
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea4Landscape2";
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingKharidForoosh.Insert(Public.PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea4Landscape2',printCustomizePK = 0 where fpCode = " + Public.PublicVars.fpCode);
                }

                dt.Dispose();
                DefineDefaultPrint();

            }
            catch { }

            // SelectedIndex -1 means no invoice is chosen, and the combo2PK lookup is skipped.
            if (comboBox2.SelectedIndex != -1)
            {
                Public.CommonHelpers.PrintFactorSimpleA4Landscape2(combo2PK[comboBox2.SelectedIndex], "preview", Public.PublicVars.fpCode,
                    "mainformfactor", 1, false, 0, "", false, "defPrinter");
            }
            else
            {
                MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region تنظیمات چاپ نمودن فرمها
        /// <summary>
        /// The watermark dialogs receive the form's Name and a layout key. This one is keyed
        /// simplea5portrate.
        /// </summary>
        private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.SettingPrintWatermark f = new Public.SettingPrintWatermark(this.Name, "simplea5portrate");
            f.ShowDialog();
        }

        private void تنظیمپسزمینهToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Public.SettingPrintWatermark f = new Public.SettingPrintWatermark(this.Name, "daraeea4landscape");
            f.ShowDialog();
        }

        private void تنظیمقلمToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The font dialogs receive the literal "MainFormFactor" rather than this.Name, and the
            // A5 key is "a5portrate", not the "simplea5portrate" used for the watermark.
            Public.SettingPrintFonts f = new Public.SettingPrintFonts("MainFormFactor", "a5portrate");
            f.ShowDialog();
        }

        private void تنظیمپسزمینهToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Public.SettingPrintWatermark f = new Public.SettingPrintWatermark(this.Name, "simplea4portrate");
            f.ShowDialog();
        }

        private void تنظیمقلمToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Public.SettingPrintFonts f = new Public.SettingPrintFonts("MainFormFactor", "simplea4portrate");
            f.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Saves simplea4portrate as the default layout and previews the selected invoice with it,
        /// following the same two-step pattern as the other print handlers.
        /// </summary>
        private void چاپToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);

                if (dt.Rows.Count < 1)
                {
                    Public.DBManagement.MainDB.SettingKharidForoosh.Reset();
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea4portrate";
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0;
                    Public.DBManagement.MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = Public.PublicVars.fpCode;
                    Public.DBManagement.MainDB.SettingKharidForoosh.Insert(Public.PublicVars.publicConString);
                }
                else
                {
                    Public.DBManagement.MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea4portrate',printCustomizePK = 0 where fpCode = " + Public.PublicVars.fpCode);
                }

                dt.Dispose();
                DefineDefaultPrint();
            }
            catch { }

            try
            {
                if (comboBox2.SelectedIndex != -1)
                {
                    Public.CommonHelpers.PrintFactorSimpleA4Portrate(combo2PK[comboBox2.SelectedIndex], "preview", Public.PublicVars.fpCode,
                        "mainformfactor", 1, false, 0, "", false, "defPrinter");
                }
                else
                {
                    MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// The factor search dialog opens only when HasAccess grants "factorsearch". It is given
        /// the form's factorType.
        /// </summary>
        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            // بررسی دسترسی
            if (Public.CommonHelpers.HasAccess("factorsearch") == true)
            {
                Public.FactorSearch f = new Public.FactorSearch(factorType);
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void tvaHiovToolStripMenuItem_Click(object sender, EventArgs e)
        {   
        }
        #endregion

        /// <summary>
        /// Opens Last7KF for the current product with the flags true,false.
        /// </summary>
        private void فروشآخرToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Public.Last7KF f = new Public.Last7KF(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), true, false);
                f.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Opens Last7KF for the current product with the flags false,true.
        /// </summary>
        private void خریدآخرToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Public.Last7KF f = new Public.Last7KF(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), false, true);
                f.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Opens the product card for the current row's product after the "CardexOneProduct" access
        /// check. It passes a fixed wide year/month/day range, an empty list and an empty
        /// DataTable.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            if (Public.CommonHelpers.HasAccess("CardexOneProduct") == true)
            {
                ArrayList list = new ArrayList();
                DataTable dtt = new DataTable();
                Reports.KharidForoosh.CardexOneProductGrid f = new Reports.KharidForoosh.CardexOneProductGrid(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), "1300/01/01",
                    "1450/01/01", list, true, dtt, true);
                f.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
      
        /// <summary>
        /// Opens the names dialog with the form name and the form's ashkhasName field.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // نام اشخاص
            global::Kharidforoosh.AshkhasName f = new global::Kharidforoosh.AshkhasName("MainFormFactor", ashkhasName);
            f.ShowDialog();
        }
    
        #region بند تعریف شده برای بازاریاب
        /// <summary>
        /// DataGridView reuses its editing TextBox from cell to cell. The handlers are removed
        /// before being added again so that each key event runs them once instead of once per edit.
        /// </summary>
        private void grid1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // search in grid
            TextBox tb = e.Control as TextBox;
            if (tb != null)
            {
                tb.KeyPress -= new KeyPressEventHandler(txt_KeyPress);
                tb.KeyUp -= new KeyEventHandler(txt_KeyUp);

                tb.KeyPress += new KeyPressEventHandler(txt_KeyPress);
                tb.KeyUp += new KeyEventHandler(txt_KeyUp);
            }
        }

        /// <summary>
        /// Wired to the editing TextBox's KeyUp above. Its body is empty, so only the KeyPress
        /// handler acts.
        /// </summary>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion

    }
}
