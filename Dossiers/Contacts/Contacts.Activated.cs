/*
 * Code for the Contacts form that applies values handed in through static fields when the form is
 * activated, searches contacts into grid11, exports results to Excel, and bulk-creates contacts
 * from a worksheet. Other code sets the static code and PK fields, and Contacts_Activated copies
 * each non-zero value into its text box once and then clears it. The search results in searchTbl
 * are also what the Excel export shows. The static Check methods report whether a customer has
 * rows in related tables for the current fpCode, and DeleteCodes removes the code rows tied to one
 * contact.
 */
using DBManagement = Public.DBManagement;
using System;
using System.Windows.Forms;
using Public.DBManagement;
using Public;
using System.Data;
using Telerik.WinControls.UI;
using Excell = Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Globalization;

namespace Dossiers.Contacts
{
    public partial class Contacts : Form
    {
        #region PUBLIC Variables
        /// <summary>
        /// Codes set from outside the form and consumed by Contacts_Activated, which writes each
        /// non-zero one into its text box as Text and then resets it to 0, so each value is applied
        /// only once.
        /// </summary>
        public static long kolCode = 0, moeenCode = 0, tafsili1Code = 0, tafsili2Code = 0, tafsili3Code = 0, tafsili4Code = 0;
        /// <summary>
        /// PK of a contact to open on the next activation; Contacts_Activated selects it in grid11,
        /// loads it and resets this to 0.
        /// </summary>
        public static long custPK = 0; //to opened directly
        #endregion

        #region PRIVATE Variables
        /// <summary>
        /// Rows from the last non-empty search; toolStripButton10_Click binds this same table for
        /// export.
        /// </summary>
        System.Data.DataTable searchTbl = new DataTable();
        /// <summary>
        /// Compared with 2 in DeleteCodes to decide whether a second code row is deleted.
        /// </summary>
        long firstMahiat;
        string status;
        long contactPK;
        /// <summary>
        /// Set to true whenever a code, rather than a PK, is written into one of the code text
        /// boxes on activation.
        /// </summary>
        bool codeChanges = false;

        #endregion

        #region Form Event Methods
        /// <summary>
        /// The levels are handled from kol down to tafsili4, and setting any level resets every
        /// lower level's Text and Tag to zero. Because later levels run after earlier ones, several
        /// pending values all survive: with kolCode 5 and moeenCode 12, kol becomes "5", moeen is
        /// cleared to "0", then moeen becomes "12" and tafsili1 to tafsili4 are cleared. PK values
        /// go into Tag and codes into Text.
        /// </summary>
        private void Contacts_Activated(object sender, EventArgs e)
        {
            if (kolPK != 0)
            {
                kolTextBox.Tag = kolPK;
                kolPK = 0;
                moeenTextBox.Text = "0";
                moeenTextBox.Tag = 0;
                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;
                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (kolCode != 0)
            {
                codeChanges = true;
                kolTextBox.Text = kolCode.ToString();
                kolCode = 0;
                moeenTextBox.Text = "0";
                moeenTextBox.Tag = 0;
                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;
                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (moeenPK != 0)
            {
                moeenTextBox.Tag = moeenPK;
                moeenPK = 0;
                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;
                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (moeenCode != 0)
            {
                codeChanges = true;
                moeenTextBox.Text = moeenCode.ToString();
                moeenCode = 0;
                tafsili1TextBox.Text = "0";
                tafsili1TextBox.Tag = 0;
                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (tafsili1PK != 0)
            {
                tafsili1TextBox.Tag = tafsili1PK;
                tafsili1PK = 0;
                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (tafsili1Code != 0)
            {
                codeChanges = true;
                tafsili1TextBox.Text = tafsili1Code.ToString();
                tafsili1Code = 0;
                tafsili2TextBox.Text = "0";
                tafsili2TextBox.Tag = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (tafsili2PK != 0)
            {
                tafsili2TextBox.Tag = tafsili2PK;
                tafsili2PK = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (tafsili2Code != 0)
            {
                codeChanges = true;
                tafsili2TextBox.Text = tafsili2Code.ToString();
                tafsili2Code = 0;
                tafsili3TextBox.Text = "0";
                tafsili3TextBox.Tag = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (tafsili3PK != 0)
            {
                tafsili3TextBox.Tag = tafsili3PK;
                tafsili3PK = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (tafsili3Code != 0)
            {
                codeChanges = true;
                tafsili3TextBox.Text = tafsili3Code.ToString();
                tafsili3Code = 0;
                tafsili4TextBox.Text = "0";
                tafsili4TextBox.Tag = 0;
            }
            if (tafsili4PK != 0)
            {
                tafsili4TextBox.Tag = tafsili4PK;
                tafsili4PK = 0;
            }
            if (tafsili4Code != 0)
            {
                codeChanges = true;
                tafsili4TextBox.Text = tafsili4Code.ToString();
                tafsili4Code = 0;
            }
            // Selects the matching row and sets contactPK only if pk11 matches; GetInfo and the
            // switch to "edit" happen even when no row matches.
            if (custPK != 0)
            {
                for (int a = 0; a < grid11.Rows.Count; a++)
                {
                    if (custPK == Convert.ToInt64(grid11["pk11", a].Value))
                    {
                        grid11.CurrentCell = grid11["name11", a];
                        contactPK = Convert.ToInt64(grid11["pk11", a].Value);
                        break;
                    }
                }//for 
                GetInfo(custPK);
                status = "edit";
                custPK = 0;
            }
        }

        /// <summary>
        /// Opens the City form modally; the form waits until it is closed.
        /// </summary>
        private void buttonX13_Click(object sender, EventArgs e)
        {
            Public.City city = new Public.City();
            city.ShowDialog();
        }

        /// <summary>
        /// Enter and Leave pairs color a box yellow while it has focus and white after.
        /// </summary>
        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = System.Drawing.Color.Yellow;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = System.Drawing.Color.White;
        }

        private void txtSearch_Enter(object sender, EventArgs e)
        {
            txtSearch.BackColor = System.Drawing.Color.Yellow;
        }

        private void txtSearch_Leave(object sender, EventArgs e)
        {
            txtSearch.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Clearing the box reloads the full list through grid11_Refresh. Any other text, trimmed,
        /// goes to Class1.ContactSearch; the grid is cleared first, so an empty result leaves it
        /// empty. Each name cell joins HAfamily, HAName and HOName with spaces and trims the ends,
        /// so missing outer parts leave no stray edge spaces.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            if (txtSearch.Text == string.Empty)
            {
                grid11_Refresh();
            }
            else
            {
                grid11.Rows.Clear();
                searchTbl = Class1.ContactSearch(txtSearch.Text.Trim());
                if (searchTbl.Rows.Count < 1)
                    return;
                grid11.Rows.Add(searchTbl.Rows.Count);
                for (int a = 0; a < searchTbl.Rows.Count; a++)
                {
                    grid11["pk11", a].Value = searchTbl.Rows[a]["pk"].ToString();
                    grid11["name11", a].Value = (searchTbl.Rows[a]["HAfamily"].ToString() + " " + searchTbl.Rows[a]["HAName"].ToString() + " " + searchTbl.Rows[a]["HOName"]).Trim();
                }
            }
        }

        /// <summary>
        /// Builds one grid column per column of the contacts table, read from INFORMATION_SCHEMA,
        /// with the header text from ContactsAlias and the database column name passed as the first
        /// and third arguments. It then binds searchTbl and exports the grid, so the export holds
        /// the last search results rather than the whole table.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            //finding all the columns from table 
            radGridView1.Columns.Clear();
            System.Data.DataTable stuff = new System.Data.DataTable();
            stuff = DBManagement.MainAction.PublicSelect("select column_Name,data_Type from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME='contacts'");
            // creating equivalent column in radGridView
            for (int i = 0; i < stuff.Rows.Count; i++)
            {
                radGridView1.Columns.Add(stuff.Rows[i]["column_Name"].ToString(), Public.Class1.ContactsAlias(stuff.Rows[i]["column_Name"].ToString()), stuff.Rows[i]["column_Name"].ToString());
            }

            radGridView1.DataSource = searchTbl;
            Public.Class1.ExportToExcelTelerik(radGridView1);
        }

        /// <summary>
        /// Opens the workbook read-only and reads the seventh worksheet, with Excel indexes
        /// starting at 1. The thread culture is switched to en-US while Excel is driven and
        /// restored after the loop. Each used row with text in column 4 or 5 becomes one contact:
        /// toolStripButton1 is pressed, three combo boxes go to index 0, fields are filled from the
        /// cells, and buttonX1 is pressed.
        /// </summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            Excell. Application xlApp = null;
            Excell. Workbook xlWorkBook = null;

            xlApp = new Excell. Application();
            Excell.Worksheet excelSheet1;
            Excell.Range range;
            CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            xlWorkBook = xlApp.Workbooks.Open(@"e:\master.xlsx", 0,
            true, 5, "", "", true, Excell.XlPlatform.xlWindows, "\t",
            false, false, 0, true, 1, 0);
            excelSheet1 = (Excell.Worksheet)xlWorkBook.Worksheets[7];
            range = excelSheet1.UsedRange;
            string a = string.Empty;
            int i;
            DataTable dt = new DataTable();
            // A failing row shows its exception with the row number and the loop goes on with the
            // next row. Columns 4, 5, 7 and 19 are cast to string, so a numeric cell there throws
            // and ends up in this report. Columns 6, 20, 21 and 23 are only null-checked and
            // turned into text with ToString, so numbers there pass.
            for (i = 1; i <= range.Rows.Count; i++)
            {
                try
                {
                    if ((string)(range.Cells[i, 4] as Excell.Range).Value2 != null || (string)(range.Cells[i, 5] as Excell.Range).Value2 != null)
                    {
                        toolStripButton1.PerformClick();
                        comboBoxEx1.SelectedIndex = 0;
                        comboBoxEx2.SelectedIndex = 0;
                        comboBoxEx4.SelectedIndex = 0;

                        if ((string)(range.Cells[i, 4] as Excell.Range).Value2 != null)
                        {
                            TXTHOName.Text = (range.Cells[i, 4] as Excell.Range).Value2.ToString().Trim();
                        }
                        if ((string)(range.Cells[i, 5] as Excell.Range).Value2 != null)
                        {
                            TXTHAName.Text = (range.Cells[i, 5] as Excell.Range).Value2.ToString().Trim();
                        }
                        if ((range.Cells[i, 6] as Excell.Range).Value2 != null)
                            TXTHAMobile.Text = (range.Cells[i, 6] as Excell.Range).Value2.ToString().Trim();
                        if ((string)(range.Cells[i, 7] as Excell.Range).Value2 != null)
                        {
                            // Single quotes in the name are doubled so the name stays inside the
                            // SQL string literal. Each matching pk selects the comboBoxEx8 item
                            // whose combo8PK entry equals it; when several rows match, the last
                            // match wins.
                            dt = MainAction.PublicSelect("select pk from contactsVIP where name = '" + ((string)(range.Cells[i, 7] as Excell.Range).Value2).Replace("'", "''") + "' and fpCode = " + PublicVars.fpCode);
                            for (int m = 0; m < dt.Rows.Count; m++)
                            {
                                for (int n = 0; n < comboBoxEx8.Items.Count; n++)
                                {
                                    if (combo8PK[n] == Convert.ToInt64(dt.Rows[m]["pk"]))

                                        comboBoxEx8.SelectedIndex = n;
                                }
                            }
                        }//grouped contact level
                        if ((string)(range.Cells[i, 14] as Excell.Range).Value2 != null)
                        {
                        }

                        if ((string)(range.Cells[i, 19] as Excell.Range).Value2 != null)
                            TXTHAHomeAddress.Text = (range.Cells[i, 19] as Excell.Range).Value2.ToString().Trim();
                        if ((range.Cells[i, 20] as Excell.Range).Value2 != null)
                            TXTHAHomeTel.Text = (range.Cells[i, 20] as Excell.Range).Value2.ToString().Trim();
                        if ((range.Cells[i, 23] as Excell.Range).Value2 != null)
                            TXTHAEmail.Text = (range.Cells[i, 23] as Excell.Range).Value2.ToString().Trim();
                        if ((range.Cells[i, 21] as Excell.Range).Value2 != null)
                            textBox4.Text = (range.Cells[i, 21] as Excell.Range).Value2.ToString().Trim();
                        buttonX1.PerformClick();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " - " + i.ToString());
                } 
            }
            Thread.CurrentThread.CurrentCulture = oldCI;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Each Check method returns true when the given customer has no rows in its table for the
        /// current fpCode, and false when at least one exists. For example, a single factorHeader
        /// row with that customerPK makes this return false.
        /// </summary>
        public static bool CheckFactor(long PK)
        {
            var a = DBManagement.MainAction.PublicSelect("select customerPK from factorHeader where customerPK = " + PK + " and fpCode = " + PublicVars.fpCode);
            if (a.Rows.Count < 1)
                return true;
            return false;
        }

        public static bool CheckCarReception(long customerPK)
        {
            var a = DBManagement.MainAction.PublicSelect("select customerPK from carreception where customerPK = " + customerPK + " and fpCode = " + PublicVars.fpCode);
            if (a.Rows.Count < 1)
                return true;
            return false;
        }

        public static bool CheckDaryaft(long contactPK)
        {
            var a = DBManagement.MainAction.PublicSelect("select customerPK from daryaft where customerPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
            if (a.Rows.Count < 1)
                return true;
            return false;
        }

        public static bool CheckPardakht(long contactPK)
        {
            var a = DBManagement.MainAction.PublicSelect("select pk from pardakht where customerPK = " + contactPK + " and fpCode = " + PublicVars.fpCode);
            if (a.Rows.Count < 1)
                return true;
            return false;
        }

        /// <summary>
        /// Reads the contact's six code columns by its numeric code. A non-numeric code or a
        /// contact with no matching row throws, and the catch shows the message. The level named by
        /// GetMaliCodesLastLevel decides which single table loses the row with the contact's PK for
        /// that level. The deletes are run through PublicSelect.
        /// </summary>
        private void DeleteCodes(string code, string name)
        {
            try
            {
                var tem = DBManagement.MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where code = " + Convert.ToInt64(code) + " and fpCode = " + PublicVars.fpCode);
                var codeLevel = Class1.GetMaliCodesLastLevel(Convert.ToInt64(tem.Rows[0]["kol"]), Convert.ToInt64(tem.Rows[0]["moeen"]),Convert.ToInt64(tem.Rows[0]["tafsili1"]), Convert.ToInt64(tem.Rows[0]["tafsili2"]), Convert.ToInt64(tem.Rows[0]["tafsili3"]), Convert.ToInt64(tem.Rows[0]["tafsili4"]));
                if (codeLevel == "tafsili4")
                    DBManagement.MainAction.PublicSelect("delete from tafsili4 where pk = " + tem.Rows[0]["tafsili4"].ToString() + " and fpCode = " + PublicVars.fpCode);
                if (codeLevel == "tafsili3")
                    DBManagement.MainAction.PublicSelect("delete from tafsili3 where pk = " + tem.Rows[0]["tafsili3"].ToString() + " and fpCode = " + PublicVars.fpCode);
                if (codeLevel == "tafsili2")
                    DBManagement.MainAction.PublicSelect("delete from tafsili2 where pk = " + tem.Rows[0]["tafsili2"].ToString() + " and fpCode = " + PublicVars.fpCode);
                if (codeLevel == "tafsili1")
                    DBManagement.MainAction.PublicSelect("delete from tafsili1 where pk = " + tem.Rows[0]["tafsili1"].ToString() + " and fpCode = " + PublicVars.fpCode);
                if (codeLevel == "moeen")
                    DBManagement.MainAction.PublicSelect("delete from moeen where pk = " + tem.Rows[0]["moeen"].ToString() + " and fpCode = " + PublicVars.fpCode);
                if (codeLevel == "kol")
                    DBManagement.MainAction.PublicSelect("delete from kol where pk = " + tem.Rows[0]["kol"].ToString() + " and fpCode = " + PublicVars.fpCode);

                // Only when firstMahiat is 2, the first asnadPardakhtaniDefCodes row is read, and
                // the contact's row is deleted at the highest level that is zero there.
                if (firstMahiat == 2)
                {
                    var StuffDt = DBManagement.MainAction.PublicSelect("select * from asnadPardakhtaniDefCodes where fpCode = " + PublicVars.fpCode);
                    if (StuffDt.Rows.Count < 1)
                        return;
                    string deletedLevel=string.Empty;
                    // The checks run from tafsili4 up to kol and each overwrites the last, so the
                    // highest zero level wins. With kol 3, moeen 7 and all tafsili levels 0, the
                    // result is "tafsili1". When no level is zero the string stays empty and
                    // nothing is deleted.
                    if (Convert.ToInt64(StuffDt.Rows[0]["tafsili4"]) == 0)
                        deletedLevel="tafsili4";
                    if (Convert.ToInt64(StuffDt.Rows[0]["tafsili3"]) == 0)
                        deletedLevel = "tafsili3";
                    if (Convert.ToInt64(StuffDt.Rows[0]["tafsili2"]) == 0)
                        deletedLevel = "tafsili2";
                    if (Convert.ToInt64(StuffDt.Rows[0]["tafsili1"]) == 0)
                        deletedLevel = "tafsili1";
                    if (Convert.ToInt64(StuffDt.Rows[0]["moeen"]) == 0)
                        deletedLevel = "moeen";
                    if (Convert.ToInt64(StuffDt.Rows[0]["kol"]) == 0)
                        deletedLevel = "kol";
                    if (deletedLevel == "tafsili4")
                        DBManagement.MainAction.PublicSelect("delete from tafsili4 where pk = " + tem.Rows[0]["tafsili4"].ToString() + " and fpCode = " + PublicVars.fpCode);
                    if (deletedLevel == "tafsili3")
                        DBManagement.MainAction.PublicSelect("delete from tafsili3 where pk = " + tem.Rows[0]["tafsili3"].ToString() + " and fpCode = " + PublicVars.fpCode);
                    if (deletedLevel == "tafsili2")
                        DBManagement.MainAction.PublicSelect("delete from tafsili2 where pk = " + tem.Rows[0]["tafsili2"].ToString() + " and fpCode = " + PublicVars.fpCode);
                    if (deletedLevel == "tafsili1")
                        DBManagement.MainAction.PublicSelect("delete from tafsili1 where pk = " + tem.Rows[0]["tafsili1"].ToString() + " and fpCode = " + PublicVars.fpCode);
                    if (deletedLevel == "moeen")
                        DBManagement.MainAction.PublicSelect("delete from moeen where pk = " + tem.Rows[0]["moeen"].ToString() + " and fpCode = " + PublicVars.fpCode);
                    if (deletedLevel == "kol")
                        DBManagement.MainAction.PublicSelect("delete from kol where pk = " + tem.Rows[0]["kol"].ToString() + " and fpCode = " + PublicVars.fpCode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
