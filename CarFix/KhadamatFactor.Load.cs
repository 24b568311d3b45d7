/*
 * Loads and sets up a parts-and-services invoice form, computes per-row discounts on its goods and
 * services grids, and fills vehicle and customer details from a car reception record. On load it
 * checks page access, builds the in-memory discount tables, sets toolbar visibility from lock
 * levels, fills the customer combo and grid3, and loads an existing invoice when one was passed
 * in. CalcTakhfifat matches each grid row against takhfifatProductTbl or takhfifatKhadamatTbl,
 * keeping raw numbers in cell Tags and money-formatted text in cell Values. GetReceptionInfo reads
 * the reception chosen in nTextBox4 (or the receptionPK field), can refuse it under the QC
 * setting, and calls FindCustomer to select the customer by position in combo1PK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Telerik.WinControls.UI;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>
        /// For each row the discount is reset to zero and then every matching discount-table row
        /// adds its percent of the pre-discount total. Example: totalPrice2 Tag 200000 with
        /// matching rows of 10% and 5% gives 20000 + 10000 = 30000, so totalPrice23 becomes 170000.
        /// </summary>
        private void CalcTakhfifat()
        {
            // The loop stops one short of Rows.Count, so the last row of grid1 gets no discount
            // values.
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                ///محاسبه تخفیف کالا
                grid1["takhfifat", i].Tag = 0;
                // Tag holds the number used in later arithmetic; Value holds only the display
                // text.
                grid1["takhfifat", i].Value = "0";
                for (int j = 0; j < takhfifatProductTbl.Rows.Count; j++)
                {
                    // If kalaPK has no value or a Tag does not convert, the exception is swallowed
                    // and that discount entry is skipped, keeping whatever was already summed.
                    try
                    {
                        if (takhfifatProductTbl.Rows[j]["pk"].ToString() == grid1["kalaPK", i].Value.ToString())
                        {
                            // The percent is applied in double and each entry is truncated to long
                            // on its own, so 12.5% of 1001 adds 125, not 125.125.
                            grid1["takhfifat", i].Tag = Convert.ToInt64(grid1["takhfifat", i].Tag) + (long)(Convert.ToDouble(takhfifatProductTbl.Rows[j]["percent"]) * Convert.ToInt64(grid1["totalPrice2", i].Tag) / 100);
                            grid1["takhfifat", i].Value = Public.Class1.money(grid1["takhfifat", i].Tag.ToString());

                            grid1["totalPrice23", i].Tag = Convert.ToDouble(grid1["totalPrice2", i].Tag) - Convert.ToDouble(grid1["takhfifat", i].Tag);
                            grid1["edited", i].Value = 1;
                        }
                    }
                    catch
                    {
                    }
                }

                // Recomputed after the inner loop so rows with no matching discount still get
                // totalPrice23 equal to totalPrice2 minus zero.
                grid1["totalPrice23", i].Tag = Convert.ToDouble(grid1["totalPrice2", i].Tag) - Convert.ToDouble(grid1["takhfifat", i].Tag);
                grid1["totalPrice23", i].Value = Public.Class1.money(grid1["totalPrice23", i].Tag.ToString());

                // Every processed row is flagged as edited, whether or not a discount matched.
                grid1["edited", i].Value = 1;
            }

            // Same steps as for grid1, using the services columns with the 1 and _1 suffixes and
            // takhfifatKhadamatTbl.
            for (int i = 0; i < grid2.Rows.Count - 1; i++)
            {
                ///محاسبه تخفیف خدمات
                grid2["takhfifat1", i].Tag = 0;
                grid2["takhfifat1", i].Value = "0";
                for (int j = 0; j < takhfifatKhadamatTbl.Rows.Count; j++)
                {
                    try
                    {
                        if (takhfifatKhadamatTbl.Rows[j]["pk"].ToString() == grid2["kalaPK1", i].Value.ToString())
                        {
                            // Same per-entry truncation as the goods grid; totalPrice2_1 Tag must
                            // convert to Int64 or the entry is skipped.
                            grid2["takhfifat1", i].Tag = Convert.ToInt64(grid2["takhfifat1", i].Tag) + (long)(Convert.ToDouble(takhfifatKhadamatTbl.Rows[j]["percent"]) * Convert.ToInt64(grid2["totalPrice2_1", i].Tag) / 100);
                            grid2["takhfifat1", i].Value = Public.Class1.money(grid2["takhfifat1", i].Tag.ToString());

                            grid2["totalPrice23_1", i].Tag = Convert.ToDouble(grid2["totalPrice2_1", i].Tag) - Convert.ToDouble(grid2["takhfifat1", i].Tag);
                            grid2["edited1", i].Value = 1;
                        }                              
                    }
                    catch
                    {
                    }
                }

                grid2["totalPrice23_1", i].Tag = Convert.ToDouble(grid2["totalPrice2_1", i].Tag) - Convert.ToDouble(grid2["takhfifat1", i].Tag);
                grid2["totalPrice23_1", i].Value = Public.Class1.money(grid2["totalPrice23_1", i].Tag.ToString());

                grid2["edited1", i].Value = 1;
            } 
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            changeColWidth = true;
            try
            {
                // DataColumnCollection.Add throws on a duplicate column name, so the empty catch
                // lets this step pass when takhfifatPK already has pk.
                takhfifatPK.Columns.Add("pk", typeof(long));
            }
            catch
            {
            }

            // Without a lock both toolbar buttons and daghiPrintBtn are shown; with a lock the two
            // buttons are hidden unless lock level 2 passes. daghiPrintBtn is shown whenever level
            // 8 passes, lock or not, and otherwise keeps its earlier visibility under a lock.
            if (!PublicVars.hasLock)
            {
                toolStripButton29.Visible = true;
                toolStripButton30.Visible = true;
                daghiPrintBtn.Visible = true;
            }
            else
            {
                if (Class1.DetermineLockLevel(2))
                {
                }
                else
                {
                    toolStripButton29.Visible = false;
                    toolStripButton30.Visible = false;
                }
            }
            if (Class1.DetermineLockLevel(8))
            {
                daghiPrintBtn.Visible = true;
            }


            radDropDownList1.SelectedIndex = 1;
            radDropDownList2.SelectedIndex = 0;
            radDropDownList3.SelectedIndex = 0;

            // CalcTakhfifat reads only pk and percent from these two tables; headerPK is not read
            // in this file.
            takhfifatProductTbl.Columns.Add("headerPK",typeof(long));
            takhfifatProductTbl.Columns.Add("pk", typeof(long));
            takhfifatProductTbl.Columns.Add("percent", typeof(double));
            
            takhfifatKhadamatTbl.Columns.Add("pk", typeof(long));
            takhfifatKhadamatTbl.Columns.Add("headerPK", typeof(long));
            takhfifatKhadamatTbl.Columns.Add("percent", typeof(double));

            takhfifatTbl.Columns.Add("pk", typeof(long));
            takhfifatTbl.Columns.Add("name", typeof(string));
            // Both null and empty factorType fall back to carfix.
            if (factorType == null)
            {
                factorType = "carfix";
            }
            if (factorType == "")
            {
                factorType = "carfix";
            }
            // The access check comes after the tables are set up; Close and return skip the rest
            // of loading.
            if (!Class1.HasAccess("khadamatfactor"))
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
                return;
            }

            System.Data.DataTable dtable = new DataTable();
            // The price setting only affects foroosh invoices: when minForooshPrice is 1 the
            // uniqPrice column becomes read-only, and with no settings row it stays editable.
            dtable = MainAction.PublicSelect("select minForooshPrice from settingKharidForoosh where fpCode = " + PublicVars.fpCode);

            if (factorType == "foroosh")
            {
                if (dtable.Rows.Count > 0)
                {
                    if (dtable.Rows[0]["minForooshPrice"].ToString() == "1")
                    {
                        grid1.Columns["uniqPrice"].ReadOnly = true;
                    }
                }
            }

            grid1.ContextMenuStrip = contextMenuStrip1;

            // Only contacts of type customer in the current fpCode are listed, ordered by family
            // name, then given name, then the HOName column.
            combo1_Refresh("select pk,code,HAName,haFamily,HOName from contacts where (type = 'customer') and fpCode = "+PublicVars.fpCode+ " order by  HAFamily,HAName,HOName ");
            Grid3_Refresh();
            toolStripButton1.PerformClick();
            comboBox3.SelectedIndex = 0;
            comboBox4.SelectedIndex = 0;

            // Puts the current cell on the first row of grid3 when it has any rows.
            if (grid3.Rows.Count > 0)
            {
                grid3.CurrentCell = grid3["name3", 0];
            }
            if (factorType == "pishfactorforooshcarfix")
            {
                this.Text = @"پیش فاکتور فروش قطعات و خدمات-" + PublicVars.fpName + @"-" + PublicVars.userName; 
            }
            else
            {
                this.Text = this.Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;

            }
            // Opened with an invoice's pk (the invoice list, the kardex, a receipt, a statement), the form shows
            // that invoice for edit.
            if (dPK > 0)
            {
                // factorPK and nTextBox5.Tag both receive the passed pk and status becomes edit
                // before GetInfoFactor runs.
                factorPK = dPK;
                nTextBox5.Tag = dPK;
                status = "edit";
                GetInfoFactor();
            }
        }

        /// <summary>
        /// Reads the current goods row's product Tag as the product code and writes the unit name,
        /// unit code and scale pk into that row. Any failure, such as no current cell, a
        /// non-numeric Tag or a query returning no rows, is swallowed and leaves the cells as they
        /// were or partly filled.
        /// </summary>
        private void GetUnit()
        {
            try
            {
                System.Data.DataTable dtable = new DataTable();
                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag != null)
                {
                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag.ToString() != string.Empty)
                    {
                        long productCode = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag);
                        dtable = MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + productCode + " and products.fpCode = " + PublicVars.fpCode);

                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["unit"].Value = dtable.Rows[0]["unitName"].ToString();
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["unit"].Tag = dtable.Rows[0]["unitCode"].ToString();
                        // The query has a pk column from productsScale only, and DataRow lookup
                        // finds it by the name PK because column names match case-insensitively
                        // when no exact match exists.
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["vahedPK"].Value = dtable.Rows[0]["PK"].ToString();
                    }
                }
            }
            catch
            {
            }
        }

        private void GetReceptionInfo()
        {
            // The reception pk comes from nTextBox4.Tag when set, else from the receptionPK field.
            long receptionPK_ = 0;
            if (nTextBox4.Tag != null)
            {
                receptionPK_ = Convert.ToInt64(nTextBox4.Tag);
            }
            else
            {
                receptionPK_ = receptionPK;
            }

            // The QC requirement applies only to new invoices and only when settingCarfix has
            // qccheck 1 for this fpCode.
            if (status == "new")
            {
                System.Data.DataTable dtable = new DataTable();
                dtable = MainAction.PublicSelect("select qccheck from settingCarfix where fpCode = " + PublicVars.fpCode);

                if (dtable.Rows.Count > 0)
                {
                    if (dtable.Rows[0]["qccheck"].ToString() == "1")
                    {
                        System.Data.DataTable dtable1 = new DataTable();
                        dtable1 = MainAction.PublicSelect("select pk from carQC where receptionPK = " + receptionPK_ + " and fpCode = " + PublicVars.fpCode);
                        if (dtable1.Rows.Count > 0)
                        {
                        }
                        else
                        {
                            // With no carQC record the vehicle text boxes are cleared and
                            // receptionCode and receptionPK are zeroed before the message and
                            // return.
                            textBox2.Text = string.Empty;
                            textBox3.Text = string.Empty;
                            textBox4.Text = string.Empty;
                            textBox5.Text = string.Empty;
                            textBox6.Text = string.Empty;
                            textBox7.Text = string.Empty;
                            receptionCode = 0;
                            receptionPK = 0;
                            MessageBox.Show("برای این خودرو مجوز کنترل کیفیت صادر نشده است و بنابراین امکان صدور فاکتور وجود ندارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            return;
                        }
                    }
                }
            }
            
            System.Data.DataTable dtable2 = new DataTable();
            if (nTextBox4.Tag != null)
            {
                dtable2 = MainAction.PublicSelect("select * from carreception where pk = " + Convert.ToInt64(nTextBox4.Tag) + " and fpCode = " + PublicVars.fpCode);
            }
            else
            {
                dtable2 = MainAction.PublicSelect("select * from carreception where pk = " + receptionPK + " and fpCode = " + PublicVars.fpCode);
            }
            // When no reception row is found the method returns and leaves the form fields
            // unchanged.
            if (dtable2.Rows.Count < 1)
            {
                return;
            }
            nTextBox4.Text = dtable2.Rows[0]["pCode"].ToString();
            // The Tag is stored as a string; later calls parse it back with Convert.ToInt64.
            nTextBox4.Tag = dtable2.Rows[0]["pk"].ToString();
            textBox4.Text = dtable2.Rows[0]["pDate"].ToString();
            textBox7.Text = dtable2.Rows[0]["vin"].ToString().ToUpper();
            textBox6.Text = dtable2.Rows[0]["dastoorkar"].ToString();
            textBox5.Text = dtable2.Rows[0]["mobile"].ToString() +" "+ dtable2.Rows[0]["tel"].ToString();

            // The plate text joins the plate parts in the order 4, 3, 2, 1, then pelakSayer,
            // separated by spaces.
            textBox2.Text =   dtable2.Rows[0]["pelakIran4"].ToString().Trim()+" "+
                            dtable2.Rows[0]["pelakIran3"].ToString().Trim()+" "+
                            dtable2.Rows[0]["pelakIran2"].ToString().Trim()+" "+
                            dtable2.Rows[0]["pelakIran1"].ToString().Trim() + " " +
                            dtable2.Rows[0]["pelakSayer"].ToString().Trim();

            System.Data.DataTable dtable8 = new DataTable();
            // This customer query only checks that the customer exists in the current fpCode;
            // FindCustomer then selects it in comboBox1.
            dtable8 = MainAction.PublicSelect("select code,HAName,HAFamily,HOName from contacts where pk = " + dtable2.Rows[0]["customerPK"]  + " and fpCode = "+ PublicVars.fpCode);
            if (dtable8.Rows.Count < 1)
            { }
            else
            {
                FindCustomer(Convert.ToInt64(dtable2.Rows[0]["customerPK"]));
            }


            System.Data.DataTable dtable3 = new DataTable();
            System.Data.DataTable dtable4 = new DataTable();
            System.Data.DataTable dtable5 = new DataTable();
            System.Data.DataTable dtable6 = new DataTable();
            System.Data.DataTable dtable7 = new DataTable();
            // These lookups use the reception's keys directly and, unlike the other queries here,
            // do not filter by fpCode.
            dtable7 = MainAction.PublicSelect("select * from carTip where pk = " + dtable2.Rows[0]["tipPK"]);
            dtable6 = MainAction.PublicSelect("select * from carBrand where pk = " + dtable2.Rows[0]["brandPK"]);
            dtable5 = MainAction.PublicSelect("select * from carModel where pk = " + dtable2.Rows[0]["modelPK"]);
            dtable4 = MainAction.PublicSelect("select * from carType where pk = " + dtable2.Rows[0]["typePK"]);
            dtable3 = MainAction.PublicSelect("select * from carclass where pk = " + dtable2.Rows[0]["classPK"]);

            // The vehicle description is built as type, brand, model, class and tip, each found
            // part followed by a space except tip. brandPK and modelPK are set only when their
            // rows are found, otherwise they keep earlier values.
            string tempstr1 = string.Empty;

            if (dtable4.Rows.Count > 0)
            {
                tempstr1 = tempstr1 + dtable4.Rows[0]["description"].ToString() + @" ";
            }

            if (dtable6.Rows.Count > 0)
            {
                tempstr1 = tempstr1 + dtable6.Rows[0]["description"].ToString() + @" ";
                brandPK = Convert.ToInt64(dtable6.Rows[0]["pk"]);
            }

            if (dtable5.Rows.Count > 0)
            {
                tempstr1 = tempstr1 + dtable5.Rows[0]["description"].ToString() + @" ";
                modelPK = Convert.ToInt64(dtable5.Rows[0]["pk"]);
            }

            if (dtable3.Rows.Count > 0)
            {
                tempstr1 = tempstr1 + dtable3.Rows[0]["description"].ToString() + @" ";
            }

            if (dtable7.Rows.Count > 0)
            {
                tempstr1 = tempstr1 + dtable7.Rows[0]["description"].ToString();
            }

            textBox3.Text = tempstr1;

            // The catch covers a missing brand row, leaving textBox3.Tag unchanged.
            try
            {
                textBox3.Tag = dtable6.Rows[0]["pk"];
            }
            catch
            {
            }

            calendar2.Focus();
            totalPriceGrid1TotalPrice3_1();
        }
        /// <summary>
        /// Selects the comboBox1 item at the index where combo1PK holds custPK, so combo1PK must
        /// line up with the combo's items.
        /// </summary>
        private void FindCustomer(long custPK)
        {
            if (comboBox1.Items.Count > 0)
            {
                // Cleared first so that an unmatched customer leaves nothing selected; an empty
                // combo is left untouched.
                comboBox1.SelectedIndex = -1;
                for (int i = 0; i < combo1PK.Count; i++)
                {
                    // The loop does not stop at a match, so with a duplicated pk the last matching
                    // index wins.
                    if (combo1PK[i] == custPK)
                    {
                        comboBox1.SelectedIndex = i;
                    }
                }
            }
        }
    }
}
