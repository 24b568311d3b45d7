/*
 * Runs the setup and input handling for the Pardakht form: loading, activation, customer and
 * cheque entry, and keyboard navigation. Pardakht_Load checks access, prepares the shared static
 * tables and combos, then starts a blank record through buttonX2's click handler.
 * Pardakht_Activated reads hand-off fields set from other forms (relatedFactorPK, date, dPK,
 * dCode, pardakhtListPK, customerName, chequesPK) and puts their values into the controls. The
 * dPK, dCode, pardakhtListPK and date blocks reset their field once they finish, so those apply
 * only once. Key handlers move focus between the amount boxes, and the Delete key removes some
 * cheques from grid1 while recording their pk in deletedCheques1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Public;
using DBManagement = Public.DBManagement;

namespace Khazaneh
{
    public partial class Pardakht : Form
    {
        /// <summary>
        /// Static, so it can be set before the form activates. Pardakht_Activated reads it when it
        /// is above zero and fills factorCodeTxt, plus the customer when status is "new", from
        /// factorHeader.
        /// </summary>
        public static long relatedFactorPK = 0;
        /// <summary>
        /// A non-empty value is written to calendar1 on the next activation and then set back to
        /// empty, so it applies only once.
        /// </summary>
        public static string date = string.Empty;
        /// <summary>
        /// Shared by all instances. Pardakht_Load clears only its rows, so the columns stay and
        /// each load starts with no images.
        /// </summary>
        public static DataTable imageTbl=new DataTable();
        /// <summary>
        /// Shared schema for account rows. Columns are added only while the table has none, because
        /// adding an existing column name again would throw on the second load.
        /// </summary>
        public static DataTable hesabListTbl=new DataTable();
        /// <summary>
        /// Opens the history report for the cheque whose number is in textBox8 and whose hesab is
        /// in textBox7. Any exception is caught, and the method returns without a message.
        /// </summary>
        void viewCheque()
        {
            try
            {
                // The access check runs before any query, so a user without ChequeHistory rights
                // never hits the database.
                if (!Class1.HasAccess("ChequeHistory"))
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataTable tmpDt = new DataTable();

                // Single quotes are doubled so the entered text stays inside the SQL string
                // literal. The fpCode filter limits the match to the current fp.
                tmpDt = DBManagement.MainAction.PublicSelect("select pk from cheque where number = '" + textBox8.Text.Trim().Replace("'", "''") + "' and hesab = '" + textBox7.Text.Trim().Replace("'", "''") + "' and fpCode = " + PublicVars.fpCode);
                // When no cheque matches, the method returns without any message or dialog.
                if (tmpDt.Rows.Count < 1)
                {
                    return;
                }

                // Only the first matching row is used, even if several cheques share the same
                // number and hesab.
                ArrayList chequePK = new ArrayList();
                ArrayList chequeNumber = new ArrayList();
                chequePK.Add(tmpDt.Rows[0]["pk"]);
                // The number shown in the report comes from textBox2, while the lookup above used
                // textBox8.
                chequeNumber.Add(textBox2.Text.Trim());
                
                Reports.khazaneh.ChequeHistory tmp = new Reports.khazaneh.ChequeHistory();
                // The report reads these static lists, so they must be assigned before ShowDialog.
                Reports.khazaneh.ChequeHistory.chequesPK = chequePK;
                Reports.khazaneh.ChequeHistory.chequesNumber = chequeNumber;
                tmp.ShowDialog();
            }
            catch { }
            return;
        }
        /// <summary>
        /// Applies the current user's saved column choices for source 'pardakhtchequeus' to grid2.
        /// With no saved rows, the grid keeps its designer visibility.
        /// </summary>
        void SetColsVisible()
        {
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from colsVisible where userPK = " + PublicVars.userPK + " and source = 'pardakhtchequeus' and fpCode = " + PublicVars.fpCode);
                
            if (dt.Rows.Count > 0)
            {
                // Everything is hidden first, so any column not listed in colsVisible stays
                // hidden.
                for (int i = 0; i < grid2.Columns.Count; i++)
                {
                    grid2.Columns[i].Visible = false;
                }
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    for (int i = 0; i < grid2.Columns.Count; i++)
                    {
                        // The match ignores case, so a saved "Price" shows a column named "price".
                        // The loop stops at the first matching column.
                        if (dt.Rows[j]["colName"].ToString().ToLower() == grid2.Columns[i].Name.ToLower())
                        {
                            grid2.Columns[i].Visible = true;
                            break;
                        }
                    }
                }
            }
        }

        private void Pardakht_Load(object sender, EventArgs e)
        {
            // The column-count test makes the schema setup run only on the first load in the
            // process.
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
            calendar1.HideCaptions();
            calendar3.HideCaptions();
            imageTbl.Rows.Clear();
            // Appends the fp name and user name with '-' separators, so a title "T" becomes
            // "T-fpName-userName".
            this.Text = this.Text + '-' + PublicVars.fpName + '-' + PublicVars.userName;
            // Without a lock, label25 and tShenavar1 are always shown. With a lock, they are
            // hidden only when DetermineLockLevel(2) is false, and otherwise keep their designer
            // visibility.
            if (!PublicVars.hasLock)
            {
                label25.Visible = true;
                tShenavar1.Visible = true;
            }
            else
            {
                if(!Class1.DetermineLockLevel(2))
                {
                    label25.Visible = false;
                    tShenavar1.Visible = false;
                }
            }
            // On failure, the form closes and is disposed, and the return skips the rest of the
            // setup.
            if (!Class1.HasAccess("Pardakht"))
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به صفحه پرداخت وجه و چک را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
               Close();
                Dispose();
                return;
            }

            Public.Class1 tmpclass = new Public.Class1();
            // When GetDecimalPrice is true, the five price boxes accept decimals. Otherwise they
            // keep their designer mode.
            if (tmpclass.GetDecimalPrice())
            {
                nTextBox1.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
                nTextBox4.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
                nTextBox9.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
                nTextBox7.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
                nTextBox10.Mode = NumericTextBox.NTextBox.TextBoxMode.Decimal;
            }

            // For source "hazineh", nTextBox4, nTextBox1 and nTextBox3 are locked. They stay at
            // the "0" that Form_Clear writes, and textBox5's Enter handling skips to nTextBox6 in
            // this case.
            if (source == "hazineh")
            {
                nTextBox4.Enabled = false;
                nTextBox1.Enabled = false;
                nTextBox3.Enabled = false;
            }

                grid1.ContextMenuStrip = contextMenuStrip1;
                grid2.ContextMenuStrip = contextMenuStrip2;

            Class1.SetLanguageToPersian();

            

            // The combos are filled first, and the Items.Count guards then prevent an out-of-range
            // SelectedIndex when a combo comes back empty.
            combo2_Refresh();
            combo3_Refresh();
            combo4_Refresh();
            if (comboBox4.Items.Count > 0)
            {
                comboBox4.SelectedIndex = 0;
            }
            #region New
            // Starts a new record: the next code, status "new" and Form_Clear. The date is set
            // afterwards because Form_Clear would clear calendar1.
            buttonX2.PerformClick();
            calendar1.SetDate(Class1.GetCurrentDate());
            tabControl1.SelectedTab = tabControl1.Tabs["takhfif"];
            nTextBox5.Focus();
            nTextBox5.Select();
            if (comboBox2.Items.Count > 0)
            {
                comboBox2.SelectedIndex = 0;
            }
            // Raises toolStripButton1's click handler as the last step, after the form has been
            // reset.
            toolStripButton1.PerformClick();
            #endregion
        }
        /// <summary>
        /// LockItems and UnLockItems switch the same three menu items off and on.
        /// </summary>
        void LockItems()
        {
            toolStripMenuItem3.Enabled = false;
            toolStripMenuItem4.Enabled = false;
            ToolStripMenuItem25.Enabled = false;
        }
        void UnLockItems()
        {
            toolStripMenuItem3.Enabled = true;
            toolStripMenuItem4.Enabled = true;
            ToolStripMenuItem25.Enabled = true;
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            #region Delete Cheques On DataGrid1
            // A cheque can be removed only when its state cell is empty or "5". Any other state
            // shows a message and the row is kept.
            if (e.KeyCode == Keys.Delete)
            {
                if (grid1.Rows.Count > 0)
                {
                    if (grid1["state", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        // The pk is read before RemoveAt, because after the removal the current
                        // row index points at a different row. TotalPriceGrid1 then recomputes the
                        // total without the row.
                        deletedCheques1.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                        TotalPriceGrid1();
                    }
                    else
                    {
                        if (grid1["state", grid1.CurrentCell.RowIndex].Value.ToString() == "5")
                        {
                            deletedCheques1.Add(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                            grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                            TotalPriceGrid1();
                        }
                        else
                        {
                            MessageBox.Show("این چک قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            } 
            #endregion
            // Pressing Up with no current cell, or on the last row, sends focus back to textBox2,
            // but only when wichCom is "checkNo".
            if (e.KeyCode == Keys.Up)
            {
                if (grid1.CurrentCell == null)
                {
                    if (wichCom == "checkNo")
                    {
                        textBox2.Focus();
                    }
                }
                else if ((grid1.Rows.Count - 1) == grid1.CurrentCell.RowIndex)
                {
                    if (wichCom == "checkNo")
                    {
                        textBox2.Focus();
                    }
                }
            }
       }
        
        /// <summary>
        /// Resets the entry controls: grids are emptied, amount boxes are set to "0" and texts and
        /// dates are cleared. nTextBox5, textBox5.Tag, factorCodeTxt and status are not touched, so
        /// callers must reset them.
        /// </summary>
        void Form_Clear()
       {
           textBox2.Text = string.Empty;
           grid1.Rows.Clear();
           grid2.Rows.Clear();
           grid3.Rows.Clear();
           nTextBox9.Text="0";
           nTextBox10.Text="0";
         nTextBox3.Text="0";
            nTextBox2.Text="0";
            nTextBox1.Text="0";
            nTextBox6.Text="0";
            nTextBox4.Text="0";
           textBox5.Text = string.Empty;
           textBox1.Text = string.Empty;
           calendar1.ClearDate();
           textBox8.Text = string.Empty;
            textBox7.Text=string.Empty;
             textBox3.Text=string.Empty;
              calendar3.ClearDate();
               nTextBox7.Text="0"; 
           // An empty label23.Tag turns off the F4 fill in nTextBox1_KeyDown, and the empty
           // label36.Text below turns off the F3 fill.
           label23.Tag = string.Empty;
           label23.Text=string.Empty;

           label36.Tag = string.Empty;
           label36.Text = string.Empty;

           naqdiHesabdariCodeTxt.Text = string.Empty;
           bankHesabdariCodeTxt.Text = string.Empty;
           asnadHesabdariCustomerCodeTxt.Text = string.Empty;
           asnadHesabdariUSCodeTxt.Text = string.Empty;
           takhfifHesabdariCodeTxt.Text = string.Empty;
    }
        private void buttonX2_Click(object sender, EventArgs e)
        {
                // The new code comes from Class1.maxNumber over the "Code" column of pardakht for
                // the current fp.
                nTextBox5.Text = Class1.maxNumber("Code", "pardakht", PublicVars.fpCode).ToString();
                nTextBox5.Focus();
             
                // status "new" lets later customer and factor hand-offs in Pardakht_Activated
                // write into textBox5.
                status = "new";
                factorCodeTxt.Tag = "";
                factorCodeTxt.Text = string.Empty;
                Form_Clear();
        }

        /// <summary>
        /// When Enter is pressed: an empty box opens the customer selector. A numeric entry is
        /// looked up as a contact code. Any other text either opens the selector, if no customer is
        /// tied to it yet, or moves on to the first enabled amount box. F5 raises buttonX6's click
        /// and F7 raises buttonX5's click.
        /// </summary>
        private void textBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (textBox5.Text == string.Empty)
                {
                    CustomerSelect tmpForm = new CustomerSelect("Pardakht", "customer", "shoraka");
                    tmpForm.ShowDialog();
                }
                else
                {
                    if (Class1.IsNumber(textBox5.Text.Trim()))
                    {
                        DataTable tmpCus = new DataTable();
                        // The code is looked up only within the current fp. If no contact matches,
                        // the typed text stays as it is.
                        tmpCus = DBManagement.MainAction.PublicSelect("select HAName,HAFamily,HOName,PK,code from contacts where code = " + textBox5.Text.Trim() + " and fpCode = " + PublicVars.fpCode);
                        if (tmpCus.Rows.Count < 1)
                        {
                            return;
                        }
                        // Shows the name as HAFamily, HAName and HOName joined by spaces. Tag
                        // keeps the contact pk, which is what identifies the customer.
                        textBox5.Text = tmpCus.Rows[0]["HAFamily"].ToString() + " " + tmpCus.Rows[0]["HAName"].ToString() + " " + tmpCus.Rows[0]["HOName"].ToString();
                        textBox5.Tag = tmpCus.Rows[0]["pk"].ToString();   
                        nTextBox1.Focus();
                    }
                    else
                    {
                        if (textBox5.Tag.ToString() == string.Empty)
                        {
                            CustomerSelect tmpForm = new CustomerSelect("Pardakht", "customer");
                            tmpForm.ShowDialog();
                        }
                        else
                        {
                            // nTextBox1 is disabled for source "hazineh", so focus skips to
                            // nTextBox6.
                            if (!nTextBox1.Enabled)
                            {
                                nTextBox6.Focus();
                            }
                            else
                            {
                                nTextBox1.Focus();
                            }
                        }
                    }
                }
            }
            if (e.KeyCode == Keys.F5)
            {
                buttonX6.PerformClick();
            }
            if (e.KeyCode == Keys.F7)
            {
                buttonX5.PerformClick();
            }
        }

        /// <summary>
        /// Each block reads one hand-off field set from another form. The dPK, dCode,
        /// pardakhtListPK and date blocks reset their field after use, so they take effect on one
        /// activation only.
        /// </summary>
        private void Pardakht_Activated(object sender, EventArgs e)
        {
            #region relatedFactor
            if (relatedFactorPK > 0)
            {
                DataTable dt = new DataTable();
                dt = DBManagement.MainAction.PublicSelect("select customerPK,code from factorHeader where pk = "+relatedFactorPK+" and fpCode = "+PublicVars.fpCode);
                factorCodeTxt.Tag = relatedFactorPK;
                factorCodeTxt.Text = dt.Rows[0]["code"].ToString();
                // The customer from the factor is filled only for a new record, so a record being
                // edited keeps its stored customer.
                if (status == "new")
                {
                    textBox5.Tag = dt.Rows[0]["customerPK"];
                    textBox5.Text = Class1.GetCustomerName(Convert.ToInt64(dt.Rows[0]["customerPK"]));
                }
                
            }
            #endregion
            #region Hazineh
            // Both the null check and the empty check are needed. After copying, description is
            // emptied so the text is not written again.
            if (description != null)
            {
                if (description != string.Empty)
                {
                    textBox1.Text = description;
                    description = string.Empty;
                }
            }
            #endregion
            try
            {
                // If an exception occurs before dPK is reset, for example because no row is found,
                // dPK keeps its value and this block runs again on the next activation.
                if (dPK > 0)
                {
                    status = "edit";
                    nTextBox5.Tag = dPK;
                    DataTable dt = new DataTable();
                    dt = DBManagement.MainAction.PublicSelect("select code from pardakht where fpCode = " + PublicVars.fpCode + " and pk = " + dPK);
                    nTextBox5.Text = dt.Rows[0]["code"].ToString();
                    nTextBox5.Focus();
                    GetInfo();
                    // Queues an Enter keystroke for the focused control, which is nTextBox5 after
                    // the Focus call above.
                    SendKeys.Send("{ENTER}");
                    // These report flags are set to true so the named report classes can detect
                    // that data changed.
                    Hesabdari.TarazSys.Daftar.refresh = true;
                    Reports.ContactActionHistory.refresh = true;
                    Reports.BedehkararanGrid.refresh = true;
                    Reports.BestankararanGrid.refresh = true;                    
                    dPK = 0;
                }
            }
            catch (Exception ee)
            {}
            try
            {
                // Does the same as the dPK block, but starts from a code and looks up the pk.
                if (dCode > 0)
                {
                    status = "edit";

                    DataTable dt = new DataTable();
                    dt = DBManagement.MainAction.PublicSelect("select pk from pardakht where fpCode = " + PublicVars.fpCode + " and code = " + dCode);
                    nTextBox5.Tag = dt.Rows[0]["pk"];
                    nTextBox5.Text=dCode.ToString();
                    nTextBox5.Focus();
                    GetInfo();
                    SendKeys.Send("{ENTER}");
                    Hesabdari.TarazSys.Daftar.refresh = true;
                    Reports.ContactActionHistory.refresh = true;
                    Reports.BedehkararanGrid.refresh = true;
                    Reports.BestankararanGrid.refresh = true;
                    dCode = 0;
                }
                
            }
            catch (Exception ee)
            { }

            if (date != string.Empty)
            {
                calendar1.SetDate(date);
                date = string.Empty;
            }

            try
            {
                // Unlike the dPK and dCode blocks, this one sends Tab instead of Enter, calls
                // GetInfo before focusing, and sets no report refresh flags.
                if (pardakhtListPK > 0)
                {
                    status = "edit";
                    nTextBox5.Tag = pardakhtListPK;

                    DataTable dt = new DataTable();
                    dt = DBManagement.MainAction.PublicSelect("select code from pardakht where fpCode = " + PublicVars.fpCode + " and pk = " + pardakhtListPK);
                    nTextBox5.Text = dt.Rows[0]["code"].ToString();
                    GetInfo();
                    nTextBox5.Focus();
                    SendKeys.Send("{TAB}");
                    pardakhtListPK = 0;
                }


            }
            catch (Exception ee)
            { }
            #region New
            try
            {
                // The customer hand-off applies only to new records. customerName is not cleared
                // here, so each activation while status is "new" applies it again.
                if (status == "new")
                {
                    if (customerName != null)
                    {
                        if (customerName != String.Empty)
                        {
                            // The previous customer is unset on tShenavar1 before the new one is
                            // set. oldCustomerPK then holds the new pk, so the next change can
                            // unset it.
                            tShenavar1.UnSetManual(new List<string[]>() { new string[] { "ashkhas", oldCustomerPK.ToString() } });
                            oldCustomerPK = customerPK;
                            tShenavar1.SetManual(new List<string[]>() { new string[] { "ashkhas", oldCustomerPK.ToString() } });
                            textBox5.Text = customerName;
                            textBox5.Tag = customerPK;
                        
                        
                        }
                        
                        
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message + " 3 ");
            }

            try
            {
                // chequesPK and chequesNumber are read as parallel lists at the same index. Each
                // pair is loaded through GetCheque, then both lists are cleared so the cheques are
                // not added again on the next activation.
                if (chequesPK != null)
                {
                    if (chequesPK.Count != 0)
                    {
                        for (int i = 0; i < chequesPK.Count; i++)
                        {
                            textBox2.Tag = chequesPK[i];
                            textBox2.Text = chequesNumber[i].ToString();
                            GetCheque(chequesNumber[i].ToString(),Convert.ToInt64(chequesPK[i]));
                            
                        }
                        chequesPK.Clear();
                        chequesNumber.Clear();
                    }
                }
            }
            catch (Exception u) { }
            #endregion
        }

        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.Yellow;
        }

        /// <summary>
        /// An empty customer box opens the selector as soon as it gets focus. Source "hazineh"
        /// opens it with only the "hazineh" list, and otherwise customer, shoraka and hazineh are
        /// offered.
        /// </summary>
        private void textBox5_Enter(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.Yellow;
            if (textBox5.Text == string.Empty)
            {
                CustomerSelect tmpForm;
                if (source == "hazineh")
                {
                    tmpForm = new CustomerSelect("Pardakht", "hazineh");
                }
                else
                {
                    tmpForm = new CustomerSelect("Pardakht", "customer", "shoraka", "hazineh");
                }
                    tmpForm.accessCustomers = "crud";
                    tmpForm.ShowDialog();
                }
        }
        /// <summary>
        /// Adds the five amount boxes into nTextBox8, storing the same string in both Tag and Text.
        /// For example, 100, 200, 0, 50 and 0 give "350".
        /// </summary>
        void CalcTotalPrice()
        {
            try
            {
                // Only nTextBox3 and nTextBox1 are defaulted to "0". Text that cannot be parsed in
                // any box throws, the exception is caught, and nTextBox8 keeps its previous value.
                if (nTextBox3.Text == string.Empty)
                {
                    nTextBox3.Text = "0";
                }
                if (nTextBox1.Text == string.Empty)
                {
                    nTextBox1.Text = "0";
                }
                nTextBox8.Tag = Convert.ToString(Convert.ToDouble(nTextBox6.SimpleText) + Convert.ToDouble(nTextBox1.SimpleText) + Convert.ToDouble(nTextBox2.SimpleText) + Convert.ToDouble(nTextBox3.SimpleText) + Convert.ToDouble(nTextBox4.SimpleText));
                nTextBox8.Text = Convert.ToString(Convert.ToDouble(nTextBox6.SimpleText) + Convert.ToDouble(nTextBox1.SimpleText) + Convert.ToDouble(nTextBox2.SimpleText) + Convert.ToDouble(nTextBox3.SimpleText) + Convert.ToDouble(nTextBox4.SimpleText));
            }
            catch { }
        }
        /// <summary>
        /// Each amount box's Enter handler selects its own tab, so the details for that kind of
        /// payment come into view.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = tabControl1.Tabs["naqd"];
            nTextBox1.BackColor = Color.Yellow;
            nTextBox1.Focus();
            // Selects the whole value, so typing replaces it instead of adding to it.
            nTextBox1.SelectAll();
           
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.Focus();
            textBox1.BackColor = Color.Yellow;

        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = tabControl1.Tabs["asnad1"];
            nTextBox2.BackColor = Color.Yellow;
            nTextBox2.Focus();
        }

        private void nTextBox6_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = tabControl1.Tabs["asnad2"];
            nTextBox6.BackColor = Color.Yellow;
            nTextBox6.Focus();
        }

        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            tabControl1.SelectedTab = tabControl1.Tabs["bank"];
            nTextBox3.BackColor = Color.Yellow;
            nTextBox3.Focus();
            nTextBox3.SelectAll();
            
            
        }

        private void textBox8_Enter(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.Yellow;
        }

        private void textBox7_Enter(object sender, EventArgs e)
        {
            textBox7.BackColor = Color.Yellow;
        }

        private void comboBox3_Enter(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.Yellow;
        }

        private void nTextBox7_Enter(object sender, EventArgs e)
        {
            nTextBox7.BackColor = Color.Yellow;
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.Yellow;
        }

        private void comboBox2_Enter(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.Yellow;
        }

        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                nTextBox2.Focus();
            }
            // F4 copies the absolute value of label23.Tag. A Tag of -1500 puts 1500 in the box.
            if (e.KeyCode == Keys.F4 && Convert.ToString(label23.Tag) != string.Empty)
            {
                nTextBox1.Tag = Math.Abs(Convert.ToDouble(label23.Tag));
                nTextBox1.Text = nTextBox1.Tag.ToString();
                nTextBox1.Focus();
            }
            if (e.KeyCode == Keys.F3)
            {
                if (label36.Text != string.Empty)
                {
                    // Parses the first space-separated token of label36 after removing commas,
                    // then takes its absolute value. "1,250,000 x" gives 1250000.
                    nTextBox1.Tag = Math.Abs(Convert.ToDouble(label36.Text.Trim().Split(' ')[0].Replace(",", "")));
                    nTextBox1.Text = nTextBox1.Tag.ToString();
                    nTextBox1.Focus();
                }
                
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
              nTextBox4.Focus();
            }
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Down)
            {
                buttonX1.Focus();
            }
        }

        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                nTextBox1.Focus();
            }
            // Left or Enter moves on to cheque entry in textBox2.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Enter)
            {
                textBox2.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                nTextBox6.Focus();
            }
        }

        private void nTextBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
               
               nTextBox3.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                nTextBox2.Focus();
            }
            if (e.KeyCode == Keys.Enter)
            {
                comboBox3.Focus();
            }
        }

        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {                
                comboBox2.Focus();
                // Enter also selects the first comboBox2 item.
                comboBox2.SelectedIndex = 0;

            }
            if (e.KeyCode == Keys.Up)
            {
                nTextBox6.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                // When the bank amount is above zero, focus goes to comboBox2. When it is zero,
                // comboBox2 is skipped and nTextBox4 is focused with its text selected.
                if(Convert.ToDouble(nTextBox3.SimpleText)>0)
                {
                    comboBox2.Focus();
                }
                else
                {
                    nTextBox4.Focus();
                    nTextBox4.SelectAll();
                }

            }
        }
    }

}
