/*
 * Event handlers for a form that records stock receipts or issues against car reception records,
 * kept in the grid grid1 and selected by factorType ("residcarfix" or "havalehcarfix"). A
 * reception code typed into nTextBox3 either reloads the newest saved header for that reception or
 * starts a new document from the reception's data. Barcode scans add rows or raise quantities, and
 * F5 opens product, depot or worker search dialogs from the current grid cell. Handlers share the
 * form's status, receptionPK, dPK, firstPK, wichFocus and combo1PK state. Enter moves focus along
 * a fixed chain of fields, and printing uses one of two report layouts chosen by a stored default.
 */
using Public;
using Public.DBManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace CarFix
{
    public partial class CarResidHavaleh : Form
    {
        /// <summary>
        /// Opens the contacts dialog in "customer" mode only when HasAccess grants
        /// "ContactsSimple1"; otherwise it shows a modal notice and opens nothing.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("ContactsSimple1"))
            {
                Dossiers.Contacts.ContactsSimple1 cs1 = new Dossiers.Contacts.ContactsSimple1("customer");
                cs1.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Hands the grid to the shared Excel export helper, so the export holds whatever rows and
        /// columns grid1 currently shows.
        /// </summary>
        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid1);
        }

        private void toolStripButton14_ButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Calls SetRowNo every time rows leave grid1, whether the user deleted them or code
        /// cleared them.
        /// </summary>
        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            SetRowNo();
        }

        private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The fixed range from 1300/01/01 to 1450/01/01 is wide enough that the date bounds do not
        /// narrow the list, so it shows the documents of the current factorType.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            CarResidHavalehList crhl = new CarResidHavalehList(factorType, "1300/01/01", "1450/01/01", "CarResidHavaleh");
            crhl.ShowDialog();
        }

        /// <summary>
        /// The yellow background marks the focused field and is reset to white in the Leave
        /// handler.
        /// </summary>
        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.Yellow;
        }

        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.White;
        }

        /// <summary>
        /// F5 opens the document list through buttonX1, and Enter or Down moves focus on to the
        /// reception code field.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                buttonX1.PerformClick();
            }
            if ((e.KeyCode == Keys.Return || e.KeyCode == Keys.Down))
            {
                nTextBox3.Focus();
            }
        }

        /// <summary>
        /// Before the reception list opens, this reads the customization settings for the current
        /// fpCode and runs the EvsaLia step when customization is "1" and the name matches
        /// "evsalia" case-insensitively.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            DataTable dt1 = new DataTable();
            dt1 = MainAction.PublicSelect("select customization,customizationName from settingPublic1 where fpCode = " + PublicVars.fpCode);
            // If no settings row exists, the customization step is skipped and the list still
            // opens.
            if (dt1.Rows.Count < 1)
            { }
            else
            {
                if (dt1.Rows[0]["customization"].ToString() == "1")
                {
                    if (dt1.Rows[0]["customizationName"].ToString().ToLower() == "evsalia")
                    {
                        EvsaLia.EvsaLiaReceptionSubmit();
                    }
                }
            }
            ReceptionList rl = new ReceptionList("CarResidHavaleh");
            rl.ShowDialog();
        }

        /// <summary>
        /// F5 opens the reception list, and Enter resolves the typed reception code into either a
        /// reloaded document or a new one.
        /// </summary>
        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                buttonX2.PerformClick();
            }
            if (e.KeyCode == Keys.Return)
            {
           
                // When the box is empty, nothing is looked up, but focus still moves to nTextBox2
                // below.
                if (nTextBox3.Text != string.Empty)
                {
                    long receptionCode;
                    // If SimpleText is not numeric, TryParse leaves receptionCode at 0, so the
                    // query then looks for pcode = 0.
                    long.TryParse(Convert.ToString(nTextBox3.SimpleText), out receptionCode);
                    // Yes reloads the newest document saved for this reception, and No starts a
                    // fresh document for it.
                    if (MessageBox.Show("آیا می خواهید آخرین حواله این پذیرش فراخوانی شود؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                    {
                        DataTable dtReception = new DataTable();
                        dtReception = MainAction.PublicSelect("select pk from carreception where pcode = " + receptionCode + " and fpCode = " + PublicVars.fpCode);
                        // An unknown reception code shows a notice and falls back to the click of
                        // toolStripButton1.
                        if (dtReception.Rows.Count < 1)
                        {
                            MessageBox.Show("این پذیرش ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            toolStripButton1.PerformClick();
                        }
                        else
                        {
                            DataTable dtHeader = new DataTable();
                            // max(pk) returns one row even when no header matches, with maxPK set
                            // to DBNull, so the DBNull test below is what detects "no document
                            // yet".
                            dtHeader = MainAction.PublicSelect("select max(pk) as maxPK from factorHeader where relatedfactor = " + dtReception.Rows[0]["pk"] + " and fpCode = " + PublicVars.fpCode);
                            if (dtHeader.Rows.Count > 0)
                            {
                                if (dtHeader.Rows[0]["maxPK"] == DBNull.Value)
                                {
                                    MessageBox.Show("برای این پذیرش حواله ای ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    // With no saved document, the form switches to a new document.
                                    // It stores the reception key, sets status "new", proposes the
                                    // next number from maxNumberRH for the current factorType, and
                                    // refills the cleared grid through GetReceptionTotaly.
                                    receptionPK = Convert.ToInt64(dtReception.Rows[0]["pk"]);
                                    status = "new";
                                    if (factorType == "residcarfix")
                                        nTextBox1.Text = Class1.maxNumberRH("residcarfix").ToString();
                                    if (factorType == "havalehcarfix")
                                        nTextBox1.Text = Class1.maxNumberRH("havalehcarfix").ToString();
                                    grid1.Rows.Clear();
                                    GetReceptionTotaly();
                                }
                                else
                                {
                                    // dPK is set to the newest header key just before GetInfo
                                    // runs. Afterwards the key is kept in firstPK with status
                                    // "edit", and dPK is reset to 0.
                                    dPK = Convert.ToInt64(dtHeader.Rows[0]["maxPK"]);
                                    GetInfo();
                                    status = "edit";
                                    firstPK = dPK;
                                    dPK = 0;
                                }
                            }
                            else
                            {
                                // This branch runs only if the aggregate query returns no row at
                                // all.
                                MessageBox.Show("برای این پذیرش حواله ای ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            }
                        }
                    }
                    else
                    {
                        // The No answer skips loading old documents and always begins a new one
                        // for an existing reception, in the same way as the DBNull case above.
                        DataTable dt1 = new DataTable();
                        dt1 = MainAction.PublicSelect("select pk from carreception where pcode = " + receptionCode + " and fpCode = " + PublicVars.fpCode);
                        if (dt1.Rows.Count > 0)
                        {
                            receptionPK = Convert.ToInt64(dt1.Rows[0]["pk"]);
                            status = "new";
                            if (factorType == "residcarfix")
                                nTextBox1.Text = Class1.maxNumberRH("residcarfix").ToString();
                            if (factorType == "havalehcarfix")
                                nTextBox1.Text = Class1.maxNumberRH("havalehcarfix").ToString();
                            grid1.Rows.Clear();
                            GetReceptionTotaly();
                        }
                        else
                        {
                            MessageBox.Show("این پذیرش ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            toolStripButton1.PerformClick();
                        }
                    }
                }
                // Focus moves to nTextBox2 whatever the outcome of the lookup.
                nTextBox2.Focus();
            }
        }

        private void nTextBox5_TextChanged(object sender, EventArgs e)
        {
        }

        private void label6_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the same document list as buttonX1, but passes "CarResidHavalehList" as the caller
        /// name.
        /// </summary>
        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            CarResidHavalehList crhl = new CarResidHavalehList(factorType, "1300/01/01", "1450/01/01", "CarResidHavalehList");
            crhl.ShowDialog();
        }

        /// <summary>
        /// F5 opens a search dialog that matches the current column, compared in lower case:
        /// product, depo or tamirkar. wichFocus records which column the search came from before
        /// the modal dialog runs.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                {
                    wichFocus = "product";
                    // The product search receives a list holding the single value 1 along with the
                    // caller name. GetUnit runs after the dialog closes.
                    List<int> lst = new List<int>();
                    lst.Add(1);
                    ProductSearch1 ps1 = new ProductSearch1("CarResidHavaleh", lst);
                    ps1.ShowDialog();
                    GetUnit();
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "depo")
                {
                    // The depot search is limited by the row's kalaPK when one is set, and gets 0
                    // when the product cell is empty.
                    long productPK = 0;
                    if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value == null)
                    {
                        productPK = 0;
                    }
                    else
                    {
                        productPK = Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value);
                    }
                    wichFocus = "depo";
                    DepoSearch1 ds1 = new DepoSearch1("CarResidHavaleh", productPK);
                    ds1.ShowDialog();
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "tamirkar")
                {
                    wichFocus = "tamirkar";
                    // The worker key is kept in the cell's Tag. Convert.ToInt64 turns a null Tag
                    // into 0, so an unassigned row opens the list with 0 and a set row passes its
                    // current key.
                    if (Convert.ToInt64(grid1["tamirkar", grid1.CurrentCell.RowIndex].Tag) > 0)
                    {
                        TamirkarList tl = new TamirkarList("CarResidHavaleh", false, Convert.ToInt64(grid1["tamirkar", grid1.CurrentCell.RowIndex].Tag));
                        tl.ShowDialog();
                    }
                    else
                    {
                        TamirkarList tl = new TamirkarList("CarResidHavaleh", false, 0);
                        tl.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Entering the combo opens its drop-down list, and leaving it closes the list and clears
        /// the highlight.
        /// </summary>
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.Yellow;
            comboBox1.DroppedDown = true;
        }

        private void comboBox1_Leave(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.White;
            comboBox1.DroppedDown = false;
        }

        /// <summary>
        /// Enter moves on to the depot drop-down. From there Enter goes to calendar2 and then to
        /// grid1, so the header fields can be filled from the keyboard.
        /// </summary>
        private void comboBox1_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                radDropDownList1.Focus();
            }
        }

        /// <summary>
        /// Opens the print watermark settings, keyed by this form's Name and "CarResidHavaleh".
        /// </summary>
        private void تنظیمپسزمینهToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SettingPrintWatermark sw = new SettingPrintWatermark(this.Name, "CarResidHavaleh");
            sw.ShowDialog();
        }

        private void print1Btn_Click(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Builds the first print layout from the grid contents and shows it in a viewer; any
        /// exception is reported in a message box.
        /// </summary>
        private void Print1()
        {
            try
            {
                DataTable dt1 = new DataTable();
                dt1.Columns.Add("code", typeof(string));
                dt1.Columns.Add("name", typeof(string));
                dt1.Columns.Add("unit", typeof(string));
                dt1.Columns.Add("bigunitquantity", typeof(double));
                dt1.Columns.Add("littleunitquantity", typeof(double));
                dt1.Columns.Add("description", typeof(string));
                // The loop stops before the last grid row. Quantities come from the cells' Tag
                // values rather than their displayed text, and the printed name puts the serial on
                // a second line under the product name.
                for (int k = 0; k < grid1.Rows.Count - 1; k++)
                {
                    DataRow dr1 = dt1.NewRow();
                    dr1["code"] = grid1["code", k].Value.ToString();
                    dr1["name"] = grid1["product", k].Value.ToString() + Environment.NewLine + Convert.ToString(grid1["serial", k].Value);
                    dr1["unit"] = grid1["unit", k].Value.ToString();
                    dr1["bigunitquantity"] = Convert.ToDouble(grid1["bigunitquantity", k].Tag);
                    dr1["littleunitquantity"] = Convert.ToDouble(grid1["littleunitquantity", k].Tag);
                    dr1["description"] = Convert.ToString(grid1["description", k].Value);
                    dt1.Rows.Add(dr1);
                }
                // The template is loaded from print\CarFix\CarResidHavaleh.mrt under the
                // application folder, and SetWM applies the watermark. Variables are assigned only
                // after Compile, because the indexer sets variables on the compiled report.
                Stimulsoft.Report.StiReport report1 = new Stimulsoft.Report.StiReport();
                report1.RegData(dt1);
                Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl1 = new Stimulsoft.Report.Viewer.StiViewerControl();
                stiViewerControl1.Report = report1;
                report1.Load(Application.StartupPath + @"\print\CarFix\CarResidHavaleh.mrt");
                SetWM(report1);
                report1.Compile();
                // The heading variable is set only for the two known factorType values; for any
                // other value it keeps the template's own content.
                if (factorType == "residcarfix")
                    report1["factorType"] = "رسید انبار";
                if (factorType == "havalehcarfix")
                    report1["factorType"] = "حواله انبار";
                report1["date"] = calendar2.GetDate() + " " + time;
                report1["sanadNo"] = nTextBox1.Text.Trim();
                report1["darkhastNo"] = nTextBox2.Text.Trim();
                report1["receptionCode"] = nTextBox3.Text.Trim();
                report1["Car"] = nTextBox5.Text.Trim();
                report1["userName"] = comboBox1.SelectedItem;
                report1["motorNo"] = nTextBox6.Text.Trim();
                report1["shasiNo"] = nTextBox7.Text.Trim();
                report1["pelak"] = textBox1.Text.Trim();
                report1["darkhastNo"] = nTextBox2.Text.Trim();
                report1["name"] = nTextBox4.Text.Trim();
                stiViewerControl1.Report.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Saves "1" as the default layout before printing, so the split button repeats this choice
        /// later.
        /// </summary>
        private void چاپToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PublicVars.setDefCarfixRHPrint("1");
            Print1();
        }

        /// <summary>
        /// Prints the second layout. It lists the product name, quantity, serial and user of every
        /// body line in all documents whose relatedFactor equals nTextBox3.Tag.
        /// </summary>
        private void Print2()
        {
            try
            {
                DataTable dt1 = new DataTable();
                dt1 = MainAction.PublicSelect("select users.name as userName,users.family as userFamily, FactorBody.quantity,FactorBody.userPK, products.name as productName ,products.serialNo as serial from factorHeader inner join FactorBody on factorHeader.pk = FactorBody.headerCode inner join products on products.pk = FactorBody.productPK inner join users on users.pk = FactorBody.userPK where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHEader.relatedFactor = " + nTextBox3.Tag);
                // When no body lines are found, no report is shown.
                if (dt1.Rows.Count < 1)
                { }
                else
                {
                    Stimulsoft.Report.StiReport report1 = new Stimulsoft.Report.StiReport();
                    Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl1 = new Stimulsoft.Report.Viewer.StiViewerControl();
                    stiViewerControl1.Report = report1;
                    report1.Load(Application.StartupPath + @"\print\CarFix\CarResidHavaleh2.mrt");
                    report1.Compile();
                    // Rows map to numbered report variables: row 0 fills name1, quantity1, serial1
                    // and user1, row 1 fills name2 and so on. Each row is assigned in its own try,
                    // so a failed assignment skips that row and the loop goes on.
                    for (int i = 1; i <= dt1.Rows.Count; i++)
                    {
                        try
                        {
                            report1["name" + i] = dt1.Rows[i - 1]["productName"];
                            report1["quantity" + i] = dt1.Rows[i - 1]["quantity"].ToString();
                            report1["serial" + i] = dt1.Rows[i - 1]["serial"];
                            // The user text is family name then given name, trimmed so that a
                            // missing part leaves no stray space.
                            report1["user" + i] = (dt1.Rows[i - 1]["userFamily"] + " " + dt1.Rows[i - 1]["userName"]).Trim();
                        }
                        catch
                        {
                        }
                    }
                    stiViewerControl1.Report.Show(this);

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Saves "2" as the default layout, then prints that layout.
        /// </summary>
        private void Print2Btn_Click(object sender, EventArgs e)
        {
            PublicVars.setDefCarfixRHPrint("2");
            Print2();
        }

        /// <summary>
        /// Collects the key, name, serial and barcode of each product in the grid, leaving out the
        /// last row, and opens the barcode print dialog with them.
        /// </summary>
        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            DataTable dt2 = new DataTable();
            dt2.Columns.Add("pk", typeof(long));
            dt2.Columns.Add("name", typeof(string));
            dt2.Columns.Add("serialNo", typeof(string));
            dt2.Columns.Add("barcode", typeof(string));

            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                DataTable dt1 = new DataTable();
                dt1 = MainAction.PublicSelect("select name,serialNo,pk,barcode from products where fpCode= " + PublicVars.fpCode + " and pk = " + grid1["kalaPK", i].Value);

                // A grid row whose kalaPK matches no product of this fpCode adds no label.
                if (dt1.Rows.Count > 0)
                {
                    DataRow dr1 = dt2.NewRow();
                    dr1["pk"] = dt1.Rows[0]["pk"];
                    dr1["name"] = dt1.Rows[0]["name"];
                    dr1["serialNo"] = dt1.Rows[0]["serialNo"];
                    dr1["barCode"] = dt1.Rows[0]["barcode"];
                    dt2.Rows.Add(dr1);
                }
            }
            Public.BarCode.BarcodePrint bcp1 = new Public.BarCode.BarcodePrint(dt2);
            bcp1.ShowDialog();
        }

        private void toolStripButton14_Click(object sender, EventArgs e)
        {
        }

        private void toolStripTextBox1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the grid row at rowIndex from the product record. It sets the defaults of 0 large
        /// units and 1 small unit and marks the row edited. It then fills the depot and worker and
        /// computes the total quantity into quan.
        /// </summary>
        private void InsertInNewLine(int rowIndex, long productPK)
        {
            DataTable dtProduct = new DataTable();
            // If the product key is not found for this fpCode, the row is left untouched.
            dtProduct = MainAction.PublicSelect("select * from products where pk = " + productPK + " and fpCode = " + PublicVars.fpCode);
            if (dtProduct.Rows.Count > 0)
            {
                grid1["code", rowIndex].Value = dtProduct.Rows[0]["code"].ToString();
                grid1["product", rowIndex].Value = dtProduct.Rows[0]["name"].ToString();
                grid1["serial", rowIndex].Value = dtProduct.Rows[0]["serialNo"].ToString();
                grid1["depo", rowIndex].Value = string.Empty;
                grid1["tamirkar", rowIndex].Value = string.Empty;
                grid1["bigunitQuantity", rowIndex].Value = "0";
                grid1["bigunitQuantity", rowIndex].Tag = "0";
                grid1["littleUnitQuantity", rowIndex].Tag = "1";
                grid1["littleUnitQuantity", rowIndex].Value = "1";
                grid1["edited", rowIndex].Value = "1";
                grid1["kalaPK", rowIndex].Value = dtProduct.Rows[0]["PK"].ToString();
                GetUnitWithRowIndex(rowIndex);
                // The depot is filled only while the cell is still empty after
                // GetUnitWithRowIndex. The selected header depot comes first; otherwise the depot
                // is copied from the row below. For a row inserted at index 0 by a scan, that is
                // the previously added row.
                if (grid1["depo", rowIndex].Value.ToString() == string.Empty)
                {
                    try
                    {
                        if (radDropDownList1.SelectedIndex != -1)
                        {
                            grid1["depo", rowIndex].Value = radDropDownList1.SelectedItem.Text;

                            grid1["depo", rowIndex].Tag = radDropDownList1.SelectedItem.Tag;
                            grid1["anbarPK", rowIndex].Value = radDropDownList1.SelectedItem.Tag;
                        }
                        else
                        {
                            // If no row exists below, this access throws, and the empty catch
                            // leaves the depot blank.
                            if (grid1["depo", rowIndex + 1].Value.ToString() != string.Empty)
                            {
                                grid1["depo", rowIndex].Value = grid1["depo", rowIndex + 1].Value;

                                grid1["depo", rowIndex].Tag = grid1["depo", rowIndex + 1].Tag;
                                grid1["anbarPK", rowIndex].Value = grid1["anbarPK", rowIndex + 1].Value;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (grid1["tamirkar", rowIndex].Value.ToString() == string.Empty)
                {
                    try
                    {
                        // combo1PK is read at the combo's SelectedIndex, so it must list keys in
                        // the same order as comboBox1's items. With no selection, the worker is
                        // copied from the row below in the same way as the depot.
                        if (comboBox1.SelectedIndex != -1)
                        {
                            grid1["tamirkar", rowIndex].Value = comboBox1.SelectedItem;
                            grid1["tamirkar", rowIndex].Tag = combo1PK[comboBox1.SelectedIndex];
                        }
                        else
                        {
                            if (grid1["tamirkar", rowIndex + 1].Value.ToString() != string.Empty)
                            {
                                grid1["tamirkar", rowIndex].Value = grid1["tamirkar", rowIndex + 1].Value;
                                grid1["tamirkar", rowIndex].Tag = grid1["tamirkar", rowIndex + 1].Tag;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    // quan holds the total in small units. Example: 2 large units, a littleScale
                    // of 12 and 3 small units give 2 × 12 + 3 = 27. With the defaults set above (0
                    // large, 1 small), the last branch applies and quan becomes 1.
                    double total = 0;
                    if (grid1["bigunitQuantity", rowIndex].Value == null)
                    {
                        grid1["bigunitQuantity", rowIndex].Tag = "0";
                        grid1["bigunitQuantity", rowIndex].Value = "0";
                        total = Convert.ToDouble(grid1["littleUnitQuantity", rowIndex].Tag);
                        grid1["quan", rowIndex].Value = total;
                    }
                    else
                    {

                        if (grid1["bigunitQuantity", rowIndex].Value.ToString() != "0")
                        {
                            if (grid1["littleunitQuantity", rowIndex].Value.ToString() != "0")
                            {

                                if (grid1["product", rowIndex].Value.ToString() != " ")
                                {
                                    DataTable dtQ = new DataTable();
                                    dtQ = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + PublicVars.fpCode + " and products.code= " + grid1["code", rowIndex].Value);
                                    if (dtQ.Rows.Count > 0)
                                    {
                                        double total1 = Convert.ToDouble(grid1["bigUnitQuantity", rowIndex].Tag) * Convert.ToDouble(dtQ.Rows[0]["littleScale"]);
                                        total1 = total1 + Convert.ToDouble(grid1["littleUnitQuantity", rowIndex].Tag);
                                        total = total1;
                                        grid1["quan", rowIndex].Value = total;
                                    }
                                }
                            }
                            else
                            {

                                if (grid1["product", rowIndex].Value.ToString() != " ")
                                {
                                    DataTable dtQ = new DataTable();
                                    dtQ = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + PublicVars.fpCode + " and products.code= " + grid1["product", rowIndex].Tag);
                                    if (dtQ.Rows.Count > 0)
                                    {
                                        // With large units only, the total is large units times
                                        // littleScale, so 2 × 12 = 24.
                                        total = Convert.ToDouble(grid1["bigUnitQuantity", rowIndex].Tag) * Convert.ToDouble(dtQ.Rows[0]["littleScale"]);
                                        grid1["quan", rowIndex].Value = total;
                                    }
                                }
                            }
                        }
                        else
                        {
                            total = Convert.ToDouble(grid1["littleUnitQuantity", rowIndex].Tag);
                            grid1["quan", rowIndex].Value = total;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// A barcode scan: Enter in textBox2 looks up the product, then raises the quantity of an
        /// existing row or adds a new row. The box is then cleared and refocused for the next scan.
        /// </summary>
        private void toolStripTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (textBox2.Text != string.Empty)
                    {
                        DataTable dt1 = new DataTable();
                        // Because the % signs are literal characters to instr, a product matches
                        // when the wrapped barcode contains the wrapped scan. For barcodes without
                        // %, that means equality: scanning 123 matches barcode 123 but not A1234.
                        // When several products match, the one with the lowest code is used.
                        dt1 = MainAction.PublicSelectParams("select * from products where instr('%' || barcode || '%', '%' || @b || '%') > 0 and fpCode = @fp order by code", "@b", textBox2.Text.Trim(), "@fp", PublicVars.fpCode);
                        if (dt1.Rows.Count > 0)
                        {
                            bool isExist = false;
                            for (int i = 0; i < grid1.Rows.Count; i++)
                            {
                                // Rows without a kalaPK, such as the empty last row, are skipped.
                                if (grid1["kalapk", i].Value == null)
                                {
                                    continue;
                                }
                                if (grid1["kalapk", i].Value.ToString() == dt1.Rows[0]["pk"].ToString())
                                {
                                    isExist = true;
                                    // A product already in the grid gains one small unit in both
                                    // Tag and Value. Calling grid1_CellEndEdit then runs the same
                                    // handler that a manual edit of that cell raises.
                                    grid1["littleUnitQuantity", i].Tag = Convert.ToInt64(grid1["littleUnitQuantity", i].Tag) + 1;
                                    grid1["littleUnitQuantity", i].Value = grid1["littleUnitQuantity", i].Tag.ToString();
                                    grid1["edited", i].Value = "1";
                                    grid1_CellEndEdit(grid1, new DataGridViewCellEventArgs(grid1.Columns["littleUnitQuantity"].Index, i));
                                    break;
                                }
                            }
                            // A product not yet in the grid goes into a new row inserted at index
                            // 0, so the most recent scan appears first.
                            if (!isExist)
                            {
                                if (grid1["kalaPK", grid1.Rows.Count - 1].Value == (object)string.Empty || grid1["kalaPK", grid1.Rows.Count - 1].Value == null)
                                {
                                    if (grid1.Rows.Count == 1)
                                    {
                                        grid1.Rows.Insert(0, 1);
                                        InsertInNewLine(0, Convert.ToInt64(dt1.Rows[0]["pk"]));
                                    }
                                    else
                                    {
                                        grid1.Rows.Insert(0, 1);
                                        InsertInNewLine(0, Convert.ToInt64(dt1.Rows[0]["pk"]));
                                    }
                                }
                                else
                                {
                                    grid1.Rows.Insert(0, 1);
                                    InsertInNewLine(0, Convert.ToInt64(dt1.Rows[0]["pk"]));
                                }
                            }
                            else
                            { }
                        }
                        else
                        {
                            // When no product matches, a notice is shown, and the scan box is
                            // still cleared below.
                            MessageBox.Show("کالا یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            textBox2.Focus();
                        }
                        textBox2.Text = string.Empty;
                        textBox2.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.Yellow;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }

        /// <summary>
        /// Highlights toolStripButton10 in yellow while it has focus and resets it to white on
        /// Leave.
        /// </summary>
        private void toolStripButton10_Enter(object sender, EventArgs e)
        {
            toolStripButton10.BackColor = Color.Yellow;
        }

        private void toolStripButton10_Leave(object sender, EventArgs e)
        {
            toolStripButton10.BackColor = Color.White;
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                grid1.Focus();
            }
        }

        private void radDropDownList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                calendar2.Focus();
            }
        }

        /// <summary>
        /// On leaving the date field, the date is checked against PrevDateUsers. When that table
        /// has no rows for this fpCode, any date is allowed.
        /// </summary>
        private void calendar2_Leave(object sender, EventArgs e)
        {
            DataTable dt1 = new DataTable();
            dt1 = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);
            if (dt1.Rows.Count == 0)
            {
                calendar2.Enabled = true;
            }
            else
            {
                // Otherwise the Shamsi date is converted to Gregorian, and the date is cleared if
                // UsrtCanModifyPreviousDate refuses it for the current user.
                if (!Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), PublicVars.userPK))
                {
                    calendar2.ClearDate();
                }
            }
        }

        /// <summary>
        /// Reloads the stored default layout and prints with it. Values other than "1" or "2" print
        /// nothing.
        /// </summary>
        private void toolStripButton14_ButtonClick_1(object sender, EventArgs e)
        {
            PublicVars.GetDefCarfixRHPrint();
            if (PublicVars.defCarfixRHPrint == "1")
            {
                Print1();
            }
            if (PublicVars.defCarfixRHPrint == "2")
            {
                Print2();
            }
        }
    }
}
