/*
 * Sets up the Daryaft form when it loads and holds the helpers that load and edit its data. Load
 * builds the hesabListTbl columns and adjusts controls by lock level. It closes the form if the
 * user lacks access, and otherwise fills the three combo boxes and may prefill a default price
 * from a setting. Each combo box is filled from a table filtered by the current fpCode, with a pk
 * array kept at the same indexes. The grid helpers total grid2, count its banks, copy the current
 * grid1 cheque into the edit boxes, and delete rows, recording removed state-1 cheques in
 * deletedCheques. GetHesabTbl reloads hesabListTbl from shbody rows tied to the pk held in
 * nTextBox5.Tag.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Khazaneh
{
    public partial class Daryaft : Form
    {
        #region comboRefresh

        /// <summary>
        /// Lists the bank2 names for the current fpCode, ordered by name, in comboBox1, and stores
        /// each pk in combo1PK at the same index. A selected index therefore maps straight to
        /// combo1PK[index]. When no rows come back, the items stay cleared, combo1PK keeps the
        /// array it held before, and no item is selected.
        /// </summary>
        private void combo1_Refresh()
        {
            comboBox1.Items.Clear();
            DataTable tbl = new DataTable();
            tbl = Public.DBManagement.MainAction.PublicSelect("select * from bank2 where fpCode = " + Public.PublicVars.fpCode + " order by name");
            if (tbl.Rows.Count < 1)
            {
                return;
            }
            // The array is sized to the row count, so items and pks line up one to one.
            combo1PK = new long[tbl.Rows.Count];
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                comboBox1.Items.Add(tbl.Rows[i]["name"].ToString());
                combo1PK[i] = Convert.ToInt64(tbl.Rows[i]["pk"]);
            }
        }

        /// <summary>
        /// Works like combo1_Refresh but reads sandoq, sorted by priority and then by name, and it
        /// selects the first entry afterwards.
        /// </summary>
        private void combo3_Refresh()
        {
            comboBox3.Items.Clear();
            DataTable tbl = new DataTable();
            tbl = Public.DBManagement.MainAction.PublicSelect("select * from sandoq where fpCode = " + Public.PublicVars.fpCode + " order by priority,name");
            if (tbl.Rows.Count < 1)
            {
                return;
            }
            combo3PK = new long[tbl.Rows.Count];
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                comboBox3.Items.Add(tbl.Rows[i]["name"].ToString());
                combo3PK[i] = Convert.ToInt64(tbl.Rows[i]["pk"]);
            }
            // This line is reached only when at least one row was added, so index 0 always exists
            // here.
            comboBox3.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills comboBox2 and combo2PK from bank1 for the current fpCode, sorted by priority and
        /// then by name, optionally narrowed to the banks listed for the current user.
        /// </summary>
        private void combo2_Refresh()
        {
            string strBankAccess = string.Empty;
            // When this call returns false, only the pks in the user's bank list are allowed. When
            // it returns true, strBankAccess stays empty and every bank1 row for the fpCode is
            // listed.
            if (!Public.Class1.UserHasBankAccess_NobodyHasAccessDefault())
            {
                ArrayList arr = new ArrayList();
                arr = Public.Class1.UserHasBankAccess_BankList(Public.PublicVars.userPK);
                // With a single permitted bank the filter is a plain equality; with several it
                // becomes an OR group, e.g. banks 4 and 9 give " and ( pk = 4 or pk = 9)". An
                // empty list yields a condition that matches no bank.
                if (arr.Count == 0)
                {
                    strBankAccess = " and 1 = 0";
                }
                else if (arr.Count == 1)
                {
                    strBankAccess = " and pk = " + arr[0];
                }
                else
                {
                    strBankAccess = " and (";
                    for (int i = 0; i < arr.Count; i++)
                    {
                        if (i == 0)
                        {
                            strBankAccess += " pk = " + arr[i];
                        }
                        else
                        {
                            strBankAccess += " or pk = " + arr[i];
                        }
                    }
                    strBankAccess += ")";
                }
            }

            comboBox2.Items.Clear();
            DataTable tbl = new DataTable();
            // strBankAccess starts with " and", so it joins the fpCode condition directly, or adds
            // nothing when it is empty.
            tbl = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where fpCode = " + Public.PublicVars.fpCode + " " + strBankAccess +" order by priority,name");
            if (tbl.Rows.Count < 1)
            {
                return;
            }
            // Kept parallel to comboBox2's items, like combo1PK and combo3PK.
            combo2PK = new long[tbl.Rows.Count];
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                comboBox2.Items.Add(tbl.Rows[i]["name"].ToString());
                combo2PK[i] = Convert.ToInt64(tbl.Rows[i]["pk"]);
            }
        }

        #endregion


        /// <summary>
        /// Pressing Enter in the price box runs submit directly.
        /// </summary>
        private void nTextBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                submit();
            }
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if backgroundWorker1 is still busy, so a
        /// second call before the worker finishes fails.
        /// </summary>
        private void PosIsReady()
        {
            backgroundWorker1.RunWorkerAsync();
        }

        #region checkCount

        /// <summary>
        /// Adds up the Tag of each row's price2 cell, not its displayed Value, and writes the sum
        /// to nTextBox3. A null Tag converts to 0 and adds nothing. For example, tags 1500 and 2500
        /// give "4000".
        /// </summary>
        private void CalcGrid2TotalPrice()
        {
            double priceTotal = 0;
            for (int j = 0; j < grid2.Rows.Count; j++)
            {
                priceTotal = priceTotal + Convert.ToDouble(grid2["price2", j].Tag);
            }
            nTextBox3.Text = priceTotal.ToString();
        }

        /// <summary>
        /// Counts the grid2 rows whose bank2 cell Tag equals bankPK. A null Tag converts to 0, so
        /// such a row is counted only when bankPK is 0.
        /// </summary>
        private int checkBankCount(long bankPK)
        {
            int count = 0;
            for (int j = 0; j < grid2.Rows.Count; j++)
            {
                if (Convert.ToInt64(grid2["bank2", j].Tag) == bankPK)
                {
                    count += 1;
                }
            }
            return count;
        }

        #endregion

        #region visibleGrids

        /// <summary>
        /// Applies the user's saved grid1 column choices for source 'daryaftchequecustomer'. If
        /// saved rows exist, every column is hidden first and then each column whose name matches a
        /// colName, ignoring case, is shown again. A colName that matches no column is skipped.
        /// When no rows exist, the columns keep their designed visibility.
        /// </summary>
        private void SetColsVisible()
        {
            DataTable tbl = new DataTable();
            tbl = Public.DBManagement.MainAction.PublicSelect("select * from colsVisible where userPK = " +
                 Public.PublicVars.userPK + " and source = 'daryaftchequecustomer' and fpCode = " + Public.PublicVars.fpCode);
            if (tbl.Rows.Count > 0)
            {
                for (int j = 0; j < grid1.Columns.Count; j++)
                {
                    grid1.Columns[j].Visible = false;
                }
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    for (int j = 0; j < grid1.Columns.Count; j++)
                    {
                        if (tbl.Rows[i]["colName"].ToString().ToLower() == grid1.Columns[j].Name.ToLower())
                        {
                            grid1.Columns[j].Visible = true;
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs the setup in order. The access check comes after the caption, lock and numeric-mode
        /// steps, so those still run for a user who is then turned away. The combo boxes are filled
        /// before comboBox2's selection and before the button and menu clicks that follow.
        /// </summary>
        private void Daryaft_Load(object sender, EventArgs e)
        {
            #region hesabListTbl

            // The columns are added only while the table has none, so loading the form again does
            // not add duplicate column names. GetHesabTbl depends on these exact column names.
            if (hesabListTbl.Columns.Count == 0)
            {
                hesabListTbl.Columns.Add("kolPK", typeof(long));
                hesabListTbl.Columns.Add("moeenPK", typeof(long));
                hesabListTbl.Columns.Add("tafsili1PK", typeof(long));
                hesabListTbl.Columns.Add("tafsili2PK", typeof(long));
                hesabListTbl.Columns.Add("tafsili3PK", typeof(long));
                hesabListTbl.Columns.Add("tafsili4PK", typeof(long));
                hesabListTbl.Columns.Add("price", typeof(double));
            }
            #endregion

            calendar1.HideCaptions();
            calendar2.HideCaptions();
            // Appends the fpName and userName to the form's caption, separated by dashes.
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;

            #region check lock

            // toolStripButton10 is only ever shown here, never hidden, so without lock level 7 it
            // keeps its designed visibility.
            if (Public.Class1.DetermineLockLevel(7))
            {
                toolStripButton10.Visible = true;
            }

            #endregion

            imageTbl.Rows.Clear();

            Public.Class1 class1 = new Public.Class1();
            // When decimal prices are enabled, the four amount boxes accept fractional values.
            if (class1.GetDecimalPrice())
            {
                nTextBox1.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
                nTextBox4.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
                nTextBox8.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
                nTextBox7.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
            }

            #region show master form

            // label23 and tShenavar1 are shown when there is no lock. With a lock, they are hidden
            // unless lock level 2 is reached, and in that case the empty branch leaves their
            // current visibility as it is.
            if (!Public.PublicVars.hasLock)
            {
                label23.Visible = true;
                tShenavar1.Visible = true;
            }
            else
            {
                if (Public.Class1.DetermineLockLevel(2))
                {
                }
                else
                {
                    label23.Visible = false;
                    tShenavar1.Visible = false;
                }
            }
            #endregion

            #region hasAccess

            if (Public.Class1.HasAccess("Daryaft"))
            {
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به صفحه وجه و چک را ندارید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Closing and disposing here ends Load, so the remaining setup steps do not run.
                this.Close();
                this.Dispose();
                return;
            }
            #endregion
            #region cashDaramad

            // When source is "daramad", the three amount boxes nTextBox7, nTextBox1 and nTextBox3
            // are disabled.
            if (source == "daramad")
            {
                nTextBox7.Enabled = false;
                nTextBox1.Enabled = false;
                nTextBox3.Enabled = false;
            }

            #endregion
            grid1.ContextMenuStrip = contextMenuStrip1;
            Public.Class1.SetLanguageToPersian();
            combo1_Refresh();
            combo2_Refresh();
            combo3_Refresh();
            // PerformClick runs that button's Click handler as though the user had clicked it.
            buttonX2.PerformClick();
            calendar1.SetDate(Public.Class1.GetCurrentDate());
            this.tabControl1.SelectedTab = this.tabControl1.Tabs["takhfif"];
            this.nTextBox5.Focus();
            nTextBox5.Select();
            // SelectedIndex is set only when comboBox2 has items, because setting 0 on an empty
            // list would throw ArgumentOutOfRangeException.
            if (comboBox2.Items.Count < 1)
            {
            }
            else
            {
                comboBox2.SelectedIndex = 0;
            }

            toolStripMenuItem2.PerformClick();
            this.toolStripButton1.PerformClick();

            // A positive defPrice is placed according to daryaftPriceInsertType. A value of "1"
            // puts it in nTextBox1 and "2" puts it in nTextBox3. Any other value, or a missing
            // settings row, leaves both boxes unchanged. The numeric value goes in Tag and its
            // text goes in Text.
            if (defPrice > 0)
            {
                DataTable settingTbl = new DataTable();
                settingTbl = Public.DBManagement.MainAction.PublicSelect("select daryaftPriceInsertType from settingKhazaneh where fpCode = " + Public.PublicVars.fpCode);
                if (settingTbl.Rows.Count > 0)
                {
                    if (settingTbl.Rows[0]["daryaftPriceInsertType"].ToString() == "1")
                    {
                        nTextBox1.Tag = defPrice;
                        nTextBox1.Text = defPrice.ToString();
                    }
                    if (settingTbl.Rows[0]["daryaftPriceInsertType"].ToString() == "2")
                    {
                        nTextBox3.Tag = defPrice;
                        nTextBox3.Text = defPrice.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Down moves focus into grid1 and records "price" in wichCom, so that grid1's Up handler
        /// can bring focus back to this box.
        /// </summary>
        private void nTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid1.Focus();
                wichCom = "price";
            }
            // F4 copies the absolute value of label18.Tag into the box. Convert.ToString gives an
            // empty string for a null Tag, so F4 does nothing then. For example, a tag of -2500
            // becomes 2500.
            if (e.KeyCode == Keys.F4 && Convert.ToString(label18.Tag) != string.Empty)
            {
                nTextBox4.Tag = Math.Abs(Convert.ToDouble(label18.Tag));
                nTextBox4.Text = nTextBox4.Tag.ToString();
                nTextBox4.Focus();
            }
            if (e.KeyCode == Keys.F3)
            {
                if (label34.Text != string.Empty)
                {
                    // Takes the first space-separated token of label34 and strips the commas
                    // before converting. For example, "-1,250,000 x" becomes "-1250000", which
                    // gives 1250000.
                    nTextBox4.Tag = Math.Abs(Convert.ToDouble(label34.Text.Trim().Split(' ')[0].Replace(",", "")));
                    nTextBox4.Text = nTextBox4.Tag.ToString();
                    nTextBox4.Focus();
                }
            }

        }




        #region fill_data

        /// <summary>
        /// Copies the current grid1 row into the cheque edit boxes only when its state is "1"; for
        /// any other state, or a null state, the boxes are cleared instead. textBox4.Tag holds the
        /// edited row index, and "-1" marks that no row is being edited. In the null-state branch,
        /// the Tag keeps the row index set above.
        /// </summary>
        private void fillData()
        {
            if (grid1.Rows.Count > 0)
            {
                textBox4.Tag = grid1.CurrentCell.RowIndex;
                if (grid1["state", grid1.CurrentCell.RowIndex].Value != null)
                {
                    if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                    {
                        textBox2.Text = grid1["checkNo", grid1.CurrentCell.RowIndex].Value.ToString();
                        textBox3.Text = grid1["hesabNo", grid1.CurrentCell.RowIndex].Value.ToString();
                        textBox6.Text = grid1["poshtNo", grid1.CurrentCell.RowIndex].Value.ToString();
                        chequeDescriptionTxt.Text = grid1["chequeDescription", grid1.CurrentCell.RowIndex].Value.ToString();

                        calendar2.SetDate(grid1["sarresiddate", grid1.CurrentCell.RowIndex].Value.ToString());
                        comboBox1.Text = grid1["bank1", grid1.CurrentCell.RowIndex].Value.ToString();
                        textBox4.Text = grid1["shobe", grid1.CurrentCell.RowIndex].Value.ToString();
                        // The price box takes the cell's displayed Value, not a Tag.
                        nTextBox4.Text = grid1["price", grid1.CurrentCell.RowIndex].Value.ToString();

                        textBox4.Tag = grid1.CurrentCell.RowIndex;

                    }
                    else
                    {
                        textBox2.Text = string.Empty;
                        textBox3.Text = string.Empty;
                        textBox6.Text = string.Empty;
                        chequeDescriptionTxt.Text = string.Empty;
                        calendar2.ClearDate();
                        comboBox1.Text = string.Empty;
                        textBox4.Text = string.Empty;
                        nTextBox4.Text = "0";
                        textBox4.Tag = "-1";
                    }
                }
                else
                {
                    textBox2.Text = string.Empty;
                    textBox3.Text = string.Empty;
                    textBox6.Text = string.Empty;
                    chequeDescriptionTxt.Text = string.Empty;
                    calendar2.ClearDate();
                    comboBox1.Text = string.Empty;
                    textBox4.Text = string.Empty;
                    nTextBox4.Text = "0";
                }
            }
        }


        #endregion

        #region grid1_keydown

        /// <summary>
        /// fillData runs first for every key, so the edit boxes show the current row before a
        /// Delete acts on it.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            fillData();

            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    if (grid1.Rows.Count > 0)
                    {
                        // A row with a null state is simply removed. A state-1 row also has its pk
                        // recorded in deletedCheques and the total is checked again. States 3, 4,
                        // 5 and 7 only show a message and keep the row, and any other state does
                        // nothing.
                        if (grid1["state", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                            textBox4.Tag = "-1";
                        }
                        else
                        {
                            if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "1")
                            {
                                deletedCheques.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                                grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                                this.TotalPriceCheck();
                            }
                            else
                            {
                                if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "3")
                                {
                                    MessageBox.Show("این چک وصول شده است و قابل حذف نمی باشد", "توجه",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "4")
                                {
                                    MessageBox.Show("این چک را نقد کرده ایم و قابل حذف نمی باشد", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "5")
                                {
                                    MessageBox.Show("این چک را خرج کرده ایم درنتیجه قابل حذف نمی باشد", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "7")
                                {
                                    MessageBox.Show("این چک برگشت خورده است و قابل حذف نمی باشد", "توجه",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the delete path is shown to the user rather than passed on.
                MessageBox.Show(ex.Message);
            }
            // Up returns focus to the edit box named by wichCom when grid1 has no current cell or
            // the current cell is on the last row. An unrecognised wichCom moves nothing.
            if (e.KeyCode == Keys.Up)
            {
                if (grid1.CurrentCell == null)
                {
                    if (wichCom == "checkNo")
                    {
                        textBox2.Focus();
                    }
                    if (wichCom == "hesabNo")
                    {
                        textBox3.Focus();
                    }
                    if (wichCom == "shobe")
                    {
                        textBox4.Focus();
                    }
                    if (wichCom == "price")
                    {
                        nTextBox4.Focus();
                    }
                }
                else
                {
                    if (grid1.Rows.Count - 1 == grid1.CurrentCell.RowIndex)
                    {
                        if (wichCom == "checkNo")
                        {
                            textBox2.Focus();
                        }
                        if (wichCom == "hesabNo")
                        {
                            textBox3.Focus();
                        }
                        if (wichCom == "shobe")
                        {
                            textBox4.Focus();
                        }
                        if (wichCom == "price")
                        {
                            nTextBox4.Focus();
                        }
                    }
                }
            }

        }


        #endregion

        /// <summary>
        /// The yellow background marks the box while it has focus, and nTextBox5_Leave sets it back
        /// to white.
        /// </summary>
        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Reloads hesabListTbl from the shbody rows with type 69 and bedbes 2 whose sourcePK is
        /// nTextBox5.Tag. A null, empty or "0" Tag returns before anything is cleared, so the
        /// earlier rows remain. The table's columns must already exist from Daryaft_Load, or
        /// setting newRow["kolPK"] throws ArgumentException.
        /// </summary>
        private void GetHesabTbl()
        {
            if (nTextBox5.Tag == null)
            {
                return;
            }
            if (nTextBox5.Tag.ToString() == string.Empty)
            {
                return;
            }
            if (nTextBox5.Tag.ToString() == "0")
            {
                return;
            }
            hesabListTbl.Rows.Clear();
            DataTable hesabsTbl = new DataTable();
            hesabsTbl = Public.DBManagement.MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4,bestankar " +
                                       "from shbody where type = 69 and  sourcePK = " + Convert.ToInt64(nTextBox5.Tag) + " and bedbes = 2 and fpCode = " + Public.PublicVars.fpCode);
            if (hesabsTbl.Rows.Count > 0)
            {
                for (int i = 0; i < hesabsTbl.Rows.Count; i++)
                {
                    DataRow newRow = hesabListTbl.NewRow();
                    newRow["kolPK"] = Convert.ToInt64(hesabsTbl.Rows[i]["kol"]);
                    newRow["moeenPK"] = Convert.ToInt64(hesabsTbl.Rows[i]["moeen"]);
                    newRow["tafsili1PK"] = Convert.ToInt64(hesabsTbl.Rows[i]["tafsili1"]);
                    newRow["tafsili2PK"] = Convert.ToInt64(hesabsTbl.Rows[i]["tafsili2"]);
                    newRow["tafsili3PK"] = Convert.ToInt64(hesabsTbl.Rows[i]["tafsili3"]);
                    newRow["tafsili4PK"] = Convert.ToInt64(hesabsTbl.Rows[i]["tafsili4"]);
                    // The bestankar column is stored in the price column.
                    newRow["price"] = Convert.ToInt64(hesabsTbl.Rows[i]["bestankar"]);
                    hesabListTbl.Rows.Add(newRow);
                }
            }
            // The query result is disposed once its rows have been copied into hesabListTbl.
            hesabsTbl.Dispose();
        }

        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.White;
        }

    }
}
