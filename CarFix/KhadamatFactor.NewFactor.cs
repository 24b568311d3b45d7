/*
 * Handles keyboard entry, customer lookup and resetting on this form. Key presses in grid1 edit
 * the stored digits of the uniqPrice cell, and F5 opens a search dialog chosen by the current
 * column, with wichFocus recording which column opened it. Typing in comboBox1 queries matching
 * customers of the current fpCode. The new-invoice button clears every field, table and grid and
 * takes the next invoice number. A '%'-separated id string is parsed into a list and passed to
 * GetInfoTakhfifat.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Public.DBManagement;
using Newtonsoft.Json;
using Microsoft.Win32;
using Stimulsoft.Report;
using Kharidforoosh;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>
        /// The uniqPrice cell keeps the raw typed digits in Tag and shows them formatted in Value
        /// through Public.Class1.money, so both must change together. All branches sit inside one
        /// try whose empty catch drops any error, such as when no cell is current.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                    {
                        // Clearing Tag as well as Value matters because the Backspace branch
                        // rebuilds Value from Tag.
                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = null;
                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = null;
                    }
                }

                if (e.KeyCode == Keys.Back)
                {
                    try
                    {
                        if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "uniqprice")
                        {
                            // Drops the last stored character, e.g. Tag "12500" becomes "1250",
                            // and then reformats Value from the new Tag. If Tag is null or already
                            // empty, ToString or Substring with length -1 throws, and the inner
                            // catch leaves the cell unchanged.
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag =
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString().Substring(0, grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString().Length - 1);
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value =
                                Public.Class1.money(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                    catch
                    {

                    }
                }
                // Each F5 branch is chosen by the lower-cased name of the current column, so the
                // names compared must stay lower case.
                if (e.KeyCode == Keys.F5)
                {
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice")
                    {
                        if (Public.Class1.SetTakhfifAccess(Public.PublicVars.userPK))
                        {
                            combo1ExShow();
                        }
                    }

                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                    {
                        // The product picker opens only while the column is editable.
                        // ProductSearch1 receives the form name and a list holding 1. GetUnit runs
                        // after the modal dialog closes, so it sees whatever the dialog left in
                        // the row.
                        if (!grid1.Columns["product"].ReadOnly)
                        {
                            wichFocus = "product";

                            List<int> mjkl = new List<int>();
                            mjkl.Add(1);
                            Public.ProductSearch1 jkl = new Public.ProductSearch1("KhadamatFactor", mjkl);
                            jkl.ShowDialog();
                            GetUnit();
                        }
                    }

                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "depo")
                    {
                        if (!grid1.Columns["depo"].ReadOnly)
                        {

                            long kalaPK = 0;

                            // A row with no product yet passes 0 to DepoSearch1 instead of failing
                            // on the conversion.
                            if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                            {
                                kalaPK = 0;
                            }

                            else
                            {
                                kalaPK = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                            }

                            wichFocus = "depo";
                            Public.DepoSearch1 jkl1 = new Public.DepoSearch1("KhadamatFactor", kalaPK);
                            jkl1.ShowDialog();
                        }
                    }


                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "takhfifprice")
                    {
                        if (Public.Class1.SetTakhfifAccess(Public.PublicVars.userPK))
                        {
                            wichFocus = "takhfifprice";
                            combo1ExShow();
                        }
                    }


                    // Reads the product's visitorType and its visitors rows, both limited to the
                    // current fpCode. The list opens only when at least one visitor row exists and
                    // visitorType is "one". With "nopoorsant" or any other value, nothing is
                    // shown. If the product query returns no row, Rows[0] throws and the outer
                    // catch ends the handler silently.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "visitor")
                    {
                        wichFocus = "visitor";
                        DataTable pooshentbl1 = new DataTable();
                        pooshentbl1 = MainAction.PublicSelect("select visitorType from products where pk = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + Public.PublicVars.fpCode);

                        DataTable pooshentbl2 = new DataTable();
                        pooshentbl2 = MainAction.PublicSelect("select * from visitors where productpk = " + grid1["kalaPK", grid1.CurrentCell.RowIndex].Value + " and fpCode = " + Public.PublicVars.fpCode);
                        if (pooshentbl2.Rows.Count > 0)
                        {
                            if (pooshentbl1.Rows[0]["visitorType"].ToString() != "nopoorsant")
                            {
                                if (pooshentbl1.Rows[0]["visitorType"].ToString() == "one")
                                {
                                    // Copies only each visitor's userPK into a one-column
                                    // visitorPK table for VisitorsList. The table is disposed once
                                    // the modal dialog returns.
                                    DataTable visitortbl = new DataTable();

                                    visitortbl.Columns.Add("visitorPK", typeof(long));

                                    for (int i5 = 0; i5 < pooshentbl2.Rows.Count; i5++)
                                    {
                                        DataRow m1 = visitortbl.NewRow();
                                        m1["visitorPK"] = Convert.ToInt64(pooshentbl2.Rows[i5]["userPK"]);
                                        visitortbl.Rows.Add(m1);
                                    }

                                    VisitorsList visitor2 = new VisitorsList(visitortbl, "KhadamatFactor");
                                    visitor2.ShowDialog();

                                    visitortbl.Dispose();

                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Searches only while the text does not match a selected item, so picking an entry
                // does not start a new query.
                if (comboBox1.SelectedIndex == -1)
                {
                    // Doubling single quotes keeps a name such as O'Neil from ending the SQL
                    // literal. The text may match anywhere in HAName, HAFamily or HOName, among
                    // customers of the current fpCode only.
                    string searchText = comboBox1.Text.Replace("'", "''");
                    combo1_Refresh("select pk,code,HAName,haFamily,HOName from contacts where (HAName like '%" + searchText +
                                                        "%' or HAFamily like '%" + searchText +
                                                        "%' or HOName like '%" + searchText +
                                                        "%') and type = 'customer' and fpCode = " + Public.PublicVars.fpCode + " order by  HAFamily,HAName,HOName ");
                    // After the list refresh, this puts the caret back at the end of the typed
                    // text so typing carries on where it stopped.
                    comboBox1.Select(comboBox1.Text.Length, 0);
                }
            }
            catch
            {
            }
        }

        private void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
                calendar2.Focus();
        }


        /// <summary>
        /// Sets status to "new" and headerPK to 0, and empties the lists of deleted records and
        /// linked receipt keys. Any error is shown in a message box.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox1.Visible = false;

                radDropDownList1.SelectedIndex = 1;
                radDropDownList2.SelectedIndex = 0;
                radDropDownList3.SelectedIndex = 0;
                residHavalehDate = string.Empty;
                shenavarTbl.Rows.Clear();
                buttonX3.Enabled = true;
                nTextBox4.Enabled = true;
                toolStripButton2.Enabled = true;
                toolStripButton3.Enabled = true;
                deletedRecord.Clear();
                residHavalehPK1.Clear();
                // dontShowAnyBox is true while fields are cleared and is set back to false as the
                // last step of the try.
                dontShowAnyBox = true;
                panelEx1.Enabled = true;
                tabControl1.Enabled = true;

                toolStripButton2.Enabled = true;
                toolStripButton3.Enabled = true;
                toolStrip2.Enabled = true;
                grid1.Enabled = true;

                // The label totals keep a numeric Tag beside the shown text, so both are reset to
                // "0".
                label28.Tag = "0";
                label28.Text = "0";
                label29.Tag = "0";
                label29.Text = "0";

                label21.Text = string.Empty;
                label21.Tag = "0";

                label7.Tag = "0";
                label12.Tag = "0";
                label25.Tag = "0";
                status = "new";

                nTextBox5.ReadOnly = false;
                // Invoices of type pishfactorforooshcarfix have their own number series. Other
                // types take the next number across "carfix" and "foroosh" together, so those two
                // share one sequence.
                if (factorType == "pishfactorforooshcarfix")
                {
                    nTextBox5.Text = Public.Class1.maxNumberFactor("pishfactorforooshcarfix", Public.PublicVars.fpCode).ToString();
                }
                else
                {
                    List<string> mjkl = new List<string>();
                    mjkl.Add("carfix");
                    mjkl.Add("foroosh");
                    nTextBox5.Text = Public.Class1.maxNumberFactorMultiType(mjkl, Public.PublicVars.fpCode).ToString();
                }
                comboBox1.Enabled = true;
                comboBox1.SelectedIndex = -1;
                comboBox1.Text = string.Empty;
                // The new invoice's date is the current date, and the current time is kept
                // separately in calendar2's Tag.
                calendar2.SetDate(Public.Class1.GetCurrentDate());
                calendar2.Tag = Public.Class1.GetCurrentTime();
                textBox2.Text = string.Empty;
                textBox3.Text = string.Empty;
                textBox4.Text = string.Empty;
                textBox5.Text = string.Empty;
                textBox7.Text = string.Empty;


                nTextBox4.Text = string.Empty;
                nTextBox4.Tag = null;
                comboBox3.SelectedIndex = 0;
                comboBox4.SelectedIndex = 0;
                nTextBox2.Tag = null;

                motoriName = string.Empty;
                motoriTel = string.Empty;
                motoriPardakht = false;

                label33.Tag = 0;
                label33.Text = "0";

                // takhfifatListTbl is cleared entirely, while the other discount tables keep their
                // columns and lose only their rows.
                takhfifatListTbl.Clear();
                takhfifatKhadamatTbl.Rows.Clear();
                takhfifatProductTbl.Rows.Clear();

                takhfifatTbl.Rows.Clear();

                comboBox3.Tag = null;

                nTextBox1.Text = "0.0";
                nTextBox2.Text = "0.0";
                comboBox5.SelectedIndex = 0;
                hazinehDescription = "";

                headerPK = 0;

                textBox1.Text = string.Empty;

                DeSelectGrid3();

                // Each grid is emptied and given one blank row so entry can start at once.
                grid1.Rows.Clear();
                grid2.Rows.Clear();

                grid1.Rows.Add();
                grid2.Rows.Add();

                label6.Text = "0";
                label8.Text = "0";
                label9.Text = "0";
                label11.Text = "0";

                DataTable afterAccept = new DataTable();
                // The afcalc setting decides comboBox4's default. The value "3" picks index 1, and
                // any other value, or no settings row, keeps index 0 set above.
                afterAccept = Public.DBManagement.MainAction.PublicSelect("select afcalc from settingKharidForoosh where fpCode = " + Public.PublicVars.fpCode);

                if (afterAccept.Rows.Count < 1)
                {

                }
                else
                {
                    if (afterAccept.Rows[0]["afcalc"].ToString() == "3")
                    {
                        comboBox4.SelectedIndex = 1;
                    }
                }

                comboBox1.Focus();
                dontShowAnyBox = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }



        }

        /// <summary>
        /// Parses a '%'-separated id list, e.g. "12%7%" gives 12 and 7. Empty pieces from leading,
        /// trailing or doubled separators are skipped. A non-numeric piece makes Convert.ToInt64
        /// throw, and there is no catch here, so the caller receives it.
        /// </summary>
        private void ConvertStringToTakhfifatList(string str)
        {
            List<long> takfifListTemp = new List<long>();

            string[] tempArray = str.Split('%');

            for (int i = 0; i < tempArray.Length; i++)
            {
                if (tempArray[i] != null && tempArray[i] != "")
                {
                    takfifListTemp.Add(Convert.ToInt64(tempArray[i]));
                }
            }

            GetInfoTakhfifat(takfifListTemp);
        }
    }
}
