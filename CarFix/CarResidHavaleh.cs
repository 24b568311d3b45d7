/*
 * Loads one stored document into the form, checks the grid before it is saved, and limits which
 * keys can be typed into the numeric grid columns. GetInfo reads the header row for dPK, fills the
 * header controls, loads each body line into grid1 along with its unit, and then loads the related
 * reception. After that it checks whether an invoice is linked to the document and applies the
 * previous-date rule; together these decide whether toolStripButton2 and toolStripButton3 are
 * enabled. CheckData and CheckDataEdit report the result through the shared checkDataStatus field.
 * grid1_CellBeginEdit sets the d and wichCol fields, and ResidHavaleh_KeyPress reads them to
 * filter keystrokes.
 */
using Public;
using Public.DBManagement;
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Office.Interop;
using Microsoft.Office;
using Stimulsoft.Report;
using System.IO.Compression;


namespace CarFix
{
    public partial class CarResidHavaleh : Form
    {
        /// <summary>
        /// Fills the form from the header whose pk is dPK in the current fpCode, and sets status to
        /// "edit". If no header row matches, the header and grid are left untouched, but the
        /// access-control block at the end still runs and can enable the buttons. When a linked
        /// invoice is found, dPK is cleared to 0 and its old value moves to firstPK, so code that
        /// later reads dPK no longer sees this document.
        /// </summary>
        private void GetInfo()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            bool invoiceLocked = false;
            // Headers with factorType 'pishfactorforooshcarfix' are left out. A pk of that type
            // therefore loads nothing, exactly as if the pk did not exist.
            dt = MainAction.PublicSelect("select * from factorHeader where factorType <> 'pishfactorforooshcarfix' and fpCode = " + PublicVars.fpCode + " and pk = " + dPK);
            if (dt.Rows.Count > 0)
            {
                headerPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                nTextBox1.Text = dt.Rows[0]["code"].ToString();
                nTextBox2.Text = dt.Rows[0]["darkhastCode"].ToString();
                // Keeps the document number as it was loaded, so it can later be compared with
                // whatever is in nTextBox1 after the user edits it.
                firstFactorNo = Convert.ToInt64(dt.Rows[0]["code"]);
                this.status = "edit";
                // Selects the drop-down item whose Tag equals the header's defDepo. If no item
                // matches, the loop ends without changing the current selection.
                for (int i = 0; i < this.radDropDownList1.Items.Count; i++)
                {
                    if (this.radDropDownList1.Items[i].Tag.ToString() == dt.Rows[0]["defDepo"].ToString())
                    {
                        this.radDropDownList1.SelectedIndex = i;
                        break;
                    }
                }
                System.Data.DataTable dtUser = new System.Data.DataTable();
                dtUser = MainAction.PublicSelect("select * from users where pk = " + Convert.ToInt64(dt.Rows[0]["userPK"]) + " and fpCode = " + PublicVars.fpCode);
                if (dtUser.Rows.Count > 0)
                {
                    // The user's display text is built as family, then a space, then name, and
                    // trimmed. For example, family "X" and an empty name give "X", with no
                    // trailing space.
                    comboBox1.SelectedItem = (dtUser.Rows[0]["family"] + " " + dtUser.Rows[0]["name"]).Trim();
                }
                calendar2.SetDate(dt.Rows[0]["date"].ToString());
                // The stored time is kept twice: in calendar2.Tag next to the date, and in the
                // time field.
                calendar2.Tag = dt.Rows[0]["time"].ToString();
                time = dt.Rows[0]["time"].ToString();
                System.Data.DataTable dtBody = new System.Data.DataTable();
                // The inner joins drop any body line whose product or depot row no longer exists,
                // so those lines never reach the grid. Sorting by factorBody.pk shows lines in the
                // order they were stored.
                dtBody = MainAction.PublicSelect("select factorBody.pk as bodyPK,depo.name as depoName,depo.pk as depoPK,products.pk as productPK,factorBody.quantity,products.code as productCode,products.name as productName,products.serialNo as serial,* from factorBody inner join products on products.pk = factorBody.productPK inner join depo on depo.pk = factorBody.depoPK where factorBody.fpCode = " + PublicVars.fpCode + " and factorBody.headerCode = " + Convert.ToInt64(dt.Rows[0]["pk"]) + " order by factorBody.pk");
                if (dtBody.Rows.Count > 0)
                {
                    System.Data.DataTable dtPscale = new System.Data.DataTable();
                    this.grid1.Rows.Clear();
                    // All rows are added in a single call, so each row can then be filled by its
                    // index i. Any rows left over from an earlier load are cleared first.
                    this.grid1.Rows.Add(dtBody.Rows.Count);
                    for (int i = 0; i < dtBody.Rows.Count; i++)
                    {
                        // The body pk is kept in the hidden "pk" cell so each grid row stays
                        // linked to its stored line.
                        this.grid1["pk", i].Value = dtBody.Rows[i]["bodyPK"].ToString();
                        this.grid1["code", i].Value = dtBody.Rows[i]["productCode"].ToString();
                        this.grid1["product", i].Value = dtBody.Rows[i]["productName"].ToString();
                        this.grid1["serial", i].Value = dtBody.Rows[i]["serialNo"].ToString();
                        this.grid1["kalaPK", i].Value = dtBody.Rows[i]["productPK"].ToString();
                        this.grid1["depo", i].Tag = dtBody.Rows[i]["depoPK"].ToString();
                        this.grid1["depo", i].Value = dtBody.Rows[i]["depoName"].ToString();
                        this.grid1["anbarPK", i].Value = dtBody.Rows[i]["depoPK"].ToString();
                        // Each quantity cell keeps the raw value in Tag and the value formatted by
                        // money in Value. The validators check Tag, so the formatted text never
                        // takes part in the checks.
                        this.grid1["littleUnitQuantity", i].Tag = dtBody.Rows[i]["littleUnitQuantity"].ToString();
                        this.grid1["littleUnitQuantity", i].Value = Public.Class1.money(dtBody.Rows[i]["littleUnitQuantity"].ToString());
                        this.grid1["bigUnitQuantity", i].Tag = dtBody.Rows[i]["bigUnitQuantity"].ToString();
                        this.grid1["bigUnitQuantity", i].Value = Public.Class1.money(dtBody.Rows[i]["bigUnitQuantity"].ToString());
                        this.grid1["description", i].Value = dtBody.Rows[i]["description"].ToString();
                        this.grid1["quan", i].Value = dtBody.Rows[i]["quantity"].ToString();
                        this.grid1["tamirkar", i].Tag = dtBody.Rows[i]["userPK"].ToString();
                        // The repairman's user pk is kept in Tag, and the display name comes from
                        // Class1.GetUserName.
                        this.grid1["tamirkar", i].Value = Class1.GetUserName(Convert.ToInt64(dtBody.Rows[i]["userPK"]));
                        // Looks up the product's small unit through its scale. The code is parsed
                        // and printed with the invariant culture, so the number inside the SQL
                        // always uses '.' as the decimal separator, whatever the machine's locale.
                        // A code of "125" goes into the query as 125.
                        dtPscale = MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + Convert.ToDecimal(this.grid1["code", i].Value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " and products.fpCode = " + PublicVars.fpCode);
                        this.grid1.Rows[i].Cells["unit"].Value = dtPscale.Rows[0]["unitName"].ToString();
                        this.grid1.Rows[i].Cells["unit"].Tag = dtPscale.Rows[0]["unitCode"].ToString();
                        this.grid1.Rows[i].Cells["vahedPK"].Value = dtPscale.Rows[0]["PK"].ToString();
                        // Marks a loaded row as unchanged. CheckDataEdit only checks rows whose
                        // edited value is "1", so rows loaded here are skipped until they are
                        // edited.
                        this.grid1["edited", i].Value = 0;
                    }
                }
                // receptionPK holds the header's relatedFactor only while GetInfoReception runs.
                // It is reset to 0 right after the call, so later code does not see it.
                receptionPK = Convert.ToInt64(dt.Rows[0]["relatedFactor"]);
                GetInfoReception();
                receptionPK = 0;
                // Numbering runs after the grid and the reception data are loaded, so it covers
                // the final set of rows.
                SetRowNo();
                dt = new System.Data.DataTable();
                // Looks in factorRH for a header, of any type except 'pishfactorforooshcarfix',
                // that is linked to this document. If one is found, the document is treated as
                // already invoiced.
                dt = MainAction.PublicSelect("select factorHeader.pk from factorRH inner join factorHeader on factorHeader.pk = factorRH.factorPK where factorHeader.factorType <> 'pishfactorforooshcarfix' and factorHeader.fpCode = " + PublicVars.fpCode + " and factorRH.rhpk = " + dPK);
                if (dt.Rows.Count < 1)
                {
                    // With no linked invoice, both buttons are enabled. The access-control block
                    // below can still turn them off.
                    toolStripButton2.Enabled = true;
                    toolStripButton3.Enabled = true;
                }
                else
                {
                    // Keeps the document's pk in firstPK and zeroes dPK. invoiceLocked stops the
                    // access-control block from enabling the buttons again.
                    firstPK = dPK;
                    dPK = 0;
                    invoiceLocked = true;
                    MessageBox.Show("  کاربر گرامی ، برای این حواله فاکتور صادر شده است ، بنابراین قابل تغییر یا حذف نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    toolStripButton2.Enabled = false;
                    toolStripButton3.Enabled = false;
                }
            }
            #region AccessUsersControl
            // This runs after the invoice check, so either branch here can change the button state
            // set above, but a document locked by an invoice is never re-enabled. Any exception,
            // such as a date that fails to convert, is swallowed and
            // leaves the buttons as they were.
            try
            {
                // When this fpCode has no PrevDateUsers rows, there is no date restriction, and
                // the buttons are enabled unless an invoice locked the document.
                System.Data.DataTable dtx = new System.Data.DataTable();
                dtx = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);
                if (dtx.Rows.Count == 0)
                {
                    if (!invoiceLocked)
                    {
                        toolStripButton2.Enabled = true;
                        toolStripButton3.Enabled = true;
                    }
                }
                else
                {
                    // The form's Shamsi date is converted to a Gregorian date before the
                    // permission check. This branch can only disable the buttons. A user who is
                    // allowed keeps whatever state was set above.
                    if (!Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), Public.PublicVars.userPK))
                    {
                        toolStripButton2.Enabled = false;
                        toolStripButton3.Enabled = false;
                    }
                }
            }
            catch { }
            #endregion
        }

        /// <summary>
        /// The combo box and the drop-down are refreshed first, so their item lists are filled
        /// before anything else runs. When firstPK is 0 or less, no existing document is being
        /// shown, so toolStripButton1 is clicked in code. Focus then moves to nTextBox3.
        /// </summary>
        private void ResidHavaleh_Shown(object sender, EventArgs e)
        {
            Combo1_Refresh();
            rad1_Reresh();
            if (this.firstPK <= 0)
            {
                toolStripButton1.PerformClick();
            }
            this.nTextBox3.Focus();
        }



        /// <summary>
        /// Pressing Enter in the user combo moves focus to the date control. Together with
        /// nTextBox2_KeyDown, this makes Enter step through the header fields in order.
        /// </summary>
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.calendar2.Focus();
            }
        }

        /// <summary>
        /// Pressing Enter in nTextBox2 moves focus to the user combo.
        /// </summary>
        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.comboBox1.Focus();
            }
        }

        private void grid1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }

        /// <summary>
        /// Checks the header and every grid row before saving. At the first failure it shows a
        /// message, selects the failing cell or focuses the control, sets checkDataStatus to false
        /// and returns. Callers should read checkDataStatus after the call. It is set to true at
        /// the start, so it stays true only if every check passes.
        /// </summary>
        private void CheckData()
        {
            checkDataStatus = true;
            if (this.nTextBox1.Text == string.Empty)
            {
                MessageBox.Show("لطفا شماره فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.nTextBox1.Focus();
                checkDataStatus = false;
                return;
            }
            if (this.calendar2.GetDate() == string.Empty)
            {
                MessageBox.Show("لطفا تاریخ فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.calendar2.Focus();
                checkDataStatus = false;
                return;
            }

            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                int number = i + 1;
                // A row passes only if its product cell is not null and its code text is not
                // empty.
                if (grid1["product", i].Value == null)
                {
                    MessageBox.Show("کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["product"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                if (grid1["code", i].Value.ToString() == string.Empty)
                {
                    MessageBox.Show("کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["product"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                // The depot id is read from the depo cell's Tag, which must be present and not
                // empty.
                if (grid1["depo", i].Tag == null)
                {
                    MessageBox.Show("انبار در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["depo"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                if (grid1["depo", i].Tag.ToString() == string.Empty)
                {
                    MessageBox.Show("انبار در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["depo"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                System.Data.DataTable dtDepo = new System.Data.DataTable();
                long depoKey;
                // The depot key comes from the anbarpk cell. If that cell is null or not a whole
                // number, no query runs and dtDepo stays empty, so the row fails with the
                // invalid-depot message. The same message appears when the key is a number but no
                // depo row for this fpCode has it.
                if (grid1["anbarpk", i].Value != null && long.TryParse(grid1["anbarpk", i].Value.ToString(), out depoKey))
                {
                    dtDepo = MainAction.PublicSelect("select pk from depo where pk = " + depoKey + " and fpcode = " + Public.PublicVars.fpCode);
                }
                if (dtDepo.Rows.Count == 0)
                {
                    MessageBox.Show("انبار در خط شماره  " + number + " صحیح نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["depo"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                // The unit is checked through its Tag, which holds the unit code set when the row
                // was filled.
                if (grid1["unit", i].Tag == null)
                {
                    MessageBox.Show("واحد کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["unit"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                if (grid1["unit", i].Tag.ToString() == string.Empty)
                {
                    MessageBox.Show("واحد کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["unit"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                // In this check, a missing or empty large-unit quantity is filled in as "0" rather
                // than rejected. CheckDataEdit rejects the same case instead.
                if (grid1["bigUnitQuantity", i].Tag == null)
                {
                    grid1["bigUnitQuantity", i].Tag = "0";
                }
                if (grid1["bigUnitQuantity", i].Tag.ToString() == string.Empty)
                {
                    grid1["bigUnitQuantity", i].Tag = "0";
                }
                // The small-unit quantity must be present. Unlike the large-unit quantity, it has
                // no default.
                if (grid1["littleUnitQuantity", i].Tag == null)
                {
                    MessageBox.Show(" تعداد واحد کوچکتر در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                if (grid1["littleUnitQuantity", i].Tag.ToString() == string.Empty)
                {
                    MessageBox.Show("تعداد واحد کوچکتر در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                    checkDataStatus = false;
                    return;
                }
                // A null description becomes an empty string, so later code that reads the row
                // finds a string in that cell.
                if (grid1["description", i].Value == null)
                {
                    grid1["description", i].Value = "";
                }
            }
        }

        /// <summary>
        /// Works like CheckData, with the same checkDataStatus contract and the same first-failure
        /// return, but runs only over rows whose edited cell is "1". Here a missing large-unit
        /// quantity is an error rather than being defaulted to "0", and the product name is not
        /// checked, only the code.
        /// </summary>
        private void CheckDataEdit()
        {
            checkDataStatus = true;
            if (this.nTextBox1.Text == string.Empty)
            {
                MessageBox.Show("لطفا شماره فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.nTextBox1.Focus();
                checkDataStatus = false;
                return;
            }
            if (this.calendar2.GetDate() == string.Empty)
            {
                MessageBox.Show("لطفا تاریخ فاکتور را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.calendar2.Focus();
                checkDataStatus = false;
                return;
            }

            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                // Rows whose edited value is null or anything other than "1" are skipped. That
                // includes rows loaded by GetInfo, where edited is set to 0.
                if (grid1["edited", i].Value != null)
                {
                    if (grid1["edited", i].Value.ToString() == "1")
                    {
                        int number = i + 1;
                        if (grid1["code", i].Value == null)
                        {
                            MessageBox.Show("کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["product"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["code", i].Value.ToString() == string.Empty)
                        {
                            MessageBox.Show("کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["product"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["depo", i].Tag == null)
                        {
                            MessageBox.Show("انبار در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["depo"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["depo", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("انبار در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["depo"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        System.Data.DataTable dtDepo = new System.Data.DataTable();
                        long depoKey;
                        // As in CheckData, a null or non-numeric anbarpk leaves dtDepo empty, so
                        // the row is reported as having an invalid depot.
                        if (grid1["anbarpk", i].Value != null && long.TryParse(grid1["anbarpk", i].Value.ToString(), out depoKey))
                        {
                            dtDepo = MainAction.PublicSelect("select pk from depo where pk = " + depoKey + " and fpcode = " + Public.PublicVars.fpCode);
                        }
                        if (dtDepo.Rows.Count == 0)
                        {
                            MessageBox.Show("انبار در خط شماره  " + number + " صحیح نیست ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["depo"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["unit", i].Tag == null)
                        {
                            MessageBox.Show("واحد کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["unit"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["unit", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("واحد کالا در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["unit"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["bigUnitQuantity", i].Tag == null)
                        {
                            MessageBox.Show(" تعداد واحد بزرگتر در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["bigUnitQuantity"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["bigUnitQuantity", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("تعداد واحد بزرگتر در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["bigUnitQuantity"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["littleUnitQuantity", i].Tag == null)
                        {
                            MessageBox.Show(" تعداد واحد کوچکتر در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                        if (grid1["littleUnitQuantity", i].Tag.ToString() == string.Empty)
                        {
                            MessageBox.Show("تعداد واحد کوچکتر در خط شماره  " + number + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.grid1.Rows[i].Cells["littleUnitQuantity"].Selected = true;
                            checkDataStatus = false;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records two things for ResidHavaleh_KeyPress: d, which is true only while the cell being
        /// edited is in the code, bigUnitQuantity or littleUnitQuantity column; and wichCol, a name
        /// chosen from the current column's position.
        /// </summary>
        private void grid1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // d is decided from the column names, using e.ColumnIndex.
                if (this.grid1.Columns["code"].Index == e.ColumnIndex || this.grid1.Columns["bigUnitQuantity"].Index == e.ColumnIndex || this.grid1.Columns["littleUnitQuantity"].Index == e.ColumnIndex)
                {
                    d = true;
                }
                else
                {
                    d = false;
                }
                // wichCol is decided from the position of CurrentCell, 0 through 6. This only
                // names the right column while the grid keeps that column order. For any other
                // position, wichCol keeps its previous value. Any exception here, such as having
                // no current cell, is swallowed.
                if (this.grid1.CurrentCell.ColumnIndex == 0)
                {
                    wichCol = "code";
                }
                if (this.grid1.CurrentCell.ColumnIndex == 1)
                {
                    wichCol = "product";
                }
                if (this.grid1.CurrentCell.ColumnIndex == 2)
                {
                    wichCol = "depo";
                }
                if (this.grid1.CurrentCell.ColumnIndex == 3)
                {
                    wichCol = "unit";
                }
                if (this.grid1.CurrentCell.ColumnIndex == 4)
                {
                    wichCol = "bigUnitQuantity";
                }
                if (this.grid1.CurrentCell.ColumnIndex == 5)
                {
                    wichCol = "littleUnitQuantity";
                }
                if (this.grid1.CurrentCell.ColumnIndex == 6)
                {
                    wichCol = "description";
                }
            }
            catch { }
        }

        /// <summary>
        /// Blocks key presses in the numeric columns. A key is let through only if it is a digit as
        /// judged by char.IsNumber, backspace (8) or '.' (46). char.IsNumber also accepts non-ASCII
        /// digits, such as Arabic-Indic digits. Both d and wichCol must point to a filtered column.
        /// If either is false or names another column, nothing is blocked.
        /// </summary>
        private void ResidHavaleh_KeyPress(object sender, KeyPressEventArgs e)
        {
            // For "nothing", Handled is set to false, so the key is never blocked in that state.
            if (wichCol == "nothing")
            {
                if (d)
                {
                    e.Handled = false;
                }
            }
            if (wichCol == "code")
            {
                if (d)
                {
                    // While the code cell is being edited, a letter such as 'a' is blocked, but
                    // '7', backspace and '.' pass.
                    if (char.IsNumber(e.KeyChar) == false && e.KeyChar != 8 && e.KeyChar != 46)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "bigUnitQuantity")
            {
                if (d)
                {
                    // The same filter applies to the large-unit quantity, so only digits,
                    // backspace and '.' can be typed.
                    if (char.IsNumber(e.KeyChar) == false && e.KeyChar != 8 && e.KeyChar != 46)
                    {
                        e.Handled = true;
                    }
                }
            }
            if (wichCol == "littleUnitQuantity")
            {
                if (d)
                {
                    // The same filter applies to the small-unit quantity.
                    if (char.IsNumber(e.KeyChar) == false && e.KeyChar != 8 && e.KeyChar != 46)
                    {
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
