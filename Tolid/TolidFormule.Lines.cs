/*
 * Edits a production formula: a header (code, name, final product, warehouse, amounts) plus
 * materials, each with an ordered list of substitutes. The tolidFormuleBody list and each item's
 * tolidFormuleReplace list hold the data. grid1 and grid2 only display them: each row's Tag points
 * at its item, and a last untagged row takes a new product code. Ending an edit in a code cell
 * looks the product up through FindProduct, and moving in grid1 rebuilds grid2 from that
 * material's substitutes, whose positions become their priorities. Saved pks of deleted rows
 * collect in deletedRowsBodyPK and deletedRowsReplacePK, and CheckUnit and CheckDepo validate the
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using DBManagement = Public.DBManagement;

namespace Tolid
{
    /// <summary>The formula's lines: grid1 holds the materials (tolidFormuleBody, each row's Tag is its item), grid2 the substitutes of the current material in priority order.</summary>
    public partial class TolidFormule
    {
        private void TolidFormule_Load(object sender, EventArgs e)
        {
            // Warehouse items keep their pk as text in Tag; GetInfo compares it as text and
            // FindProduct copies it into a product's depoPK.
            DataTable dt = DBManagement.MainAction.PublicSelectParams("select pk, name from depo where fpCode = @fp", "@fp", PublicVars.fpCode);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Telerik.WinControls.UI.RadListDataItem item = new Telerik.WinControls.UI.RadListDataItem();
                item.Text = dt.Rows[i]["name"].ToString();
                item.Value = item.Text;
                item.Tag = dt.Rows[i]["pk"].ToString();
                radDropDownList1.Items.Add(item);
            }
            // Every opening starts as a new formula.
            toolStripButton1.PerformClick();
        }

        /// <summary>New formula: the next code, empty fields and lines.</summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            status = "new";
            // With sanadPK1 and loadedPK at 0, any formula that FormuleList sets next is loaded on
            // activation.
            sanadPK1 = 0;
            loadedPK = 0;
            // The new code comes from Class1.maxNumber over tolidFormuleHeader.code for this
            // fpCode, and firstCode keeps it.
            firstCode = Class1.maxNumber("code", "tolidFormuleHeader", PublicVars.fpCode);
            nTextBox5.Text = firstCode.ToString();
            textBox1.Text = string.Empty;
            textBox2.Text = string.Empty;
            textBox2.Tag = string.Empty;
            nTextBox1.Text = "0";
            nTextBox2.Text = "0";
            nTextBox3.Text = "0";
            checkBox1.Checked = true;
            // The first warehouse is the default, or none when the list is empty; FindProduct uses
            // it for products that have no warehouse of their own.
            radDropDownList1.SelectedIndex = radDropDownList1.Items.Count > 0 ? 0 : -1;
            checkDataStatus = true;
            // The deletion lists and the item list are emptied along with the grids, so nothing
            // from the previous formula carries over.
            deletedRowsBodyPK.Clear();
            deletedRowsReplacePK.Clear();
            tolidFormuleBody.Clear();
            grid2.Rows.Clear();
            grid1.Rows.Clear();
            // Leaves a single empty row in grid1 for the first product code.
            BlankRow(grid1);
            textBox1.Focus();
        }

        /// <summary>Takes the formula chosen in FormuleList and the product chosen in ProductSearch1.</summary>
        private void TolidFormule_Activated(object sender, EventArgs e)
        {
            // Only a pk not yet loaded is read, so activating the form again after another window
            // neither reloads it nor drops unsaved edits.
            if (sanadPK1 != 0 && sanadPK1 != loadedPK)
            {
                GetInfo();
            }
            if (productPK != 0)
            {
                // The product chosen in ProductSearch1 is taken once: its pk goes into
                // textBox2.Tag as text, and productPK goes back to 0.
                textBox2.Tag = productPK.ToString();
                textBox2.Text = productCode + " " + productName + " " + serialNo;
                productPK = 0;
            }
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            ProductSearch1 P = new ProductSearch1("TolidFormule", new List<int> { 1 });
            P.ShowDialog();
            // After the modal search closes, Activated is run here so the chosen product shows at
            // once.
            TolidFormule_Activated(this, EventArgs.Empty);
            nTextBox1.Focus();
        }

        /// <summary>Loads the formula sanadPK1 with its lines and substitutes for editing.</summary>
        private void GetInfo()
        {
            DataTable h = DBManagement.MainAction.PublicSelectParams("select TolidFormuleHeader.*, products.code as productCode, products.name as productName, products.serialNo as productSerial from TolidFormuleHeader left join products on products.pk = TolidFormuleHeader.productPK where TolidFormuleHeader.pk = @pk", "@pk", sanadPK1);
            // A pk with no header returns before anything is reset.
            if (h.Rows.Count < 1)
            {
                return;
            }
            // The reset clears the lists, deletion lists and grids and also zeroes sanadPK1, which
            // is why the header is read before it and sanadPK1 is set again from the row.
            toolStripButton1.PerformClick();
            // Removes the blank row the reset left, so loaded materials start at row 0; BlankRow
            // adds it back after them.
            grid1.Rows.Clear();
            sanadPK1 = Convert.ToInt64(h.Rows[0]["pk"]);
            loadedPK = sanadPK1;
            status = "edit";
            firstCode = Convert.ToInt64(h.Rows[0]["code"]);
            nTextBox5.Text = firstCode.ToString();
            textBox1.Text = h.Rows[0]["name"].ToString();
            textBox2.Tag = h.Rows[0]["productPK"].ToString();
            textBox2.Text = h.Rows[0]["productCode"] + " " + h.Rows[0]["productName"] + " " + h.Rows[0]["productSerial"];
            nTextBox1.Text = h.Rows[0]["quantity"].ToString();
            nTextBox2.Text = h.Rows[0]["sarbar"].ToString();
            nTextBox3.Text = h.Rows[0]["hoquq"].ToString();
            // active equal to 1 checks the box, and any other value clears it.
            checkBox1.Checked = Convert.ToInt64(h.Rows[0]["active"]) == 1;
            // Selects the warehouse whose Tag text equals depoPK; with no match, the reset's first
            // warehouse stays selected.
            for (int i = 0; i < radDropDownList1.Items.Count; i++)
            {
                if (radDropDownList1.Items[i].Tag.ToString() == h.Rows[0]["depoPK"].ToString())
                {
                    radDropDownList1.SelectedIndex = i;
                }
            }
            // Materials come in pk order and each material's substitutes in priority order, so
            // list position equals priority, as SetRowNo2 expects.
            DataTable b = DBManagement.MainAction.PublicSelectParams("select * from tolidFormuleBody where headerPK = @pk order by pk", "@pk", sanadPK1);
            for (int i = 0; i < b.Rows.Count; i++)
            {
                tolidFormuleBody item = new tolidFormuleBody();
                item.pk = Convert.ToInt64(b.Rows[i]["pk"]);
                item.productPK = Convert.ToInt64(b.Rows[i]["productPK"]);
                item.productCode = Convert.ToInt64(b.Rows[i]["productCode"]);
                item.productName = b.Rows[i]["productName"].ToString();
                item.productSerial = b.Rows[i]["productSerial"].ToString();
                item.depoPK = Convert.ToInt64(b.Rows[i]["depoPK"]);
                item.depoName = b.Rows[i]["depoName"].ToString();
                item.unitPK = Convert.ToInt64(b.Rows[i]["unitPK"]);
                item.unitType = b.Rows[i]["unitType"].ToString();
                item.unitName = b.Rows[i]["unitName"].ToString();
                item.unitScale = Convert.ToDouble(b.Rows[i]["unitScale"]);
                item.unitPKBig = Convert.ToDouble(b.Rows[i]["unitPKBig"]);
                item.unitTypeBig = b.Rows[i]["unitTypeBig"].ToString();
                item.unitNameBig = b.Rows[i]["unitNameBig"].ToString();
                item.unitScaleBig = Convert.ToDouble(b.Rows[i]["unitScaleBig"]);
                item.bigUnitQuantity = Convert.ToDouble(b.Rows[i]["bigUnitQuantity"]);
                item.littleUnitQuantity = Convert.ToDouble(b.Rows[i]["littleUnitQuantity"]);
                item.quan = Convert.ToDouble(b.Rows[i]["quan"]);
                item.description = b.Rows[i]["description"].ToString();
                DataTable r = DBManagement.MainAction.PublicSelectParams("select * from tolidFormuleReplace where bodyPK = @pk order by priority", "@pk", item.pk);
                for (int j = 0; j < r.Rows.Count; j++)
                {
                    tolidFormuleReplace rep = new tolidFormuleReplace();
                    rep.pk = Convert.ToInt64(r.Rows[j]["pk"]);
                    rep.productPK = Convert.ToInt64(r.Rows[j]["productPK"]);
                    rep.productCode = Convert.ToInt64(r.Rows[j]["productCode"]);
                    rep.productName = r.Rows[j]["productName"].ToString();
                    rep.productSerial = r.Rows[j]["productSerial"].ToString();
                    rep.depoPK = Convert.ToInt64(r.Rows[j]["depoPK"]);
                    rep.depoName = r.Rows[j]["depoName"].ToString();
                    rep.unitPK = Convert.ToInt64(r.Rows[j]["unitPK"]);
                    rep.unitType = r.Rows[j]["unitType"].ToString();
                    rep.unitName = r.Rows[j]["unitName"].ToString();
                    rep.unitScale = Convert.ToDouble(r.Rows[j]["unitScale"]);
                    rep.unitPKBig = Convert.ToDouble(r.Rows[j]["unitPKBig"]);
                    rep.unitTypeBig = r.Rows[j]["unitTypeBig"].ToString();
                    rep.unitNameBig = r.Rows[j]["unitNameBig"].ToString();
                    rep.unitScaleBig = Convert.ToDouble(r.Rows[j]["unitScaleBig"]);
                    rep.bigUnitQuantity = Convert.ToDouble(r.Rows[j]["bigUnitQuantity"]);
                    rep.littleUnitQuantity = Convert.ToDouble(r.Rows[j]["littleUnitQuantity"]);
                    rep.quan = Convert.ToDouble(r.Rows[j]["quan"]);
                    rep.priority = Convert.ToInt64(r.Rows[j]["priority"]);
                    rep.description = r.Rows[j]["description"].ToString();
                    item.tolidFormuleReplace.Add(rep);
                }
                // Each material joins the list and tags its grid row with its substitutes already
                // attached.
                tolidFormuleBody.Add(item);
                int row = grid1.Rows.Add();
                grid1.Rows[row].Tag = item;
                // The leading "" fills the place of the row-number column, which ShowRow skips and
                // SetRowNo fills.
                ShowRow(grid1, row, "", item.productCode, item.productName, item.productSerial, item.unitName, item.depoName, item.quan, item.description);
            }
            SetRowNo();
            BlankRow(grid1);
            // Making the first material current lets Grid2_Show list its substitutes.
            grid1.CurrentCell = grid1["code", 0];
            Grid2_Show();
        }

        /// <summary>Keeps an empty row at the end of the grid for the next product code.</summary>
        static void BlankRow(DataGridView grid)
        {
            // Adds a row only when the grid is empty or its last row holds an item, so repeated
            // calls never stack blank rows; e.g. once the blank row gets a product and a Tag, one
            // new blank row is added.
            if (grid.Rows.Count == 0 || grid.Rows[grid.Rows.Count - 1].Tag != null)
            {
                grid.Rows.Add();
            }
        }

        static void ShowRow(DataGridView grid, int row, params object[] values)
        {
            // Starts at 1, so values[0] and column 0, the row number, are skipped; values[k] goes
            // to column k, so callers pass values in the grid's column order, e.g. code2,
            // product2, unit2, depo2, quan2, description2 for grid2, which has no serial.
            for (int i = 1; i < values.Length; i++)
            {
                grid[i, row].Value = values[i];
            }
        }

        /// <summary>The product with this code, with its default warehouse and its third (smallest) and little units.</summary>
        DataRow FindProduct(object code)
        {
            // The unit is ifnull(nullif(thirdUnit, 0), littleUnit): thirdUnit unless it is null or
            // 0, so thirdUnit 0 with littleUnit 4 gives 4. littleUnit and its name also come back
            // as the big unit, with thirdScale as its scale. The code is trimmed and must match
            // within this fpCode.
            DataTable dt = DBManagement.MainAction.PublicSelectParams("select products.pk, products.code, products.name, products.serialNo, depo.pk as depoPK, depo.name as depoName, ifnull(nullif(productsScale.thirdUnit, 0), productsScale.littleUnit) as unitPK, productsScale.littleUnit, productsScale.thirdScale, u1.name as unitName, u2.name as unitNameBig from products left join depo on depo.pk = products.defualtDepo left join productsScale on productsScale.pk = products.scale left join productsUnits u1 on u1.pk = ifnull(nullif(productsScale.thirdUnit, 0), productsScale.littleUnit) left join productsUnits u2 on u2.pk = productsScale.littleUnit where products.code = @code and products.fpCode = @fp", "@code", Convert.ToString(code).Trim(), "@fp", PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                // An unknown code sets checkDataStatus to false, shows a message and returns null,
                // and the callers then leave the row as it was.
                checkDataStatus = false;
                MessageBox.Show("کالا یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return null;
            }
            checkDataStatus = true;
            DataRow p = dt.Rows[0];
            // A product without a default warehouse takes the one selected in radDropDownList1,
            // with its pk as text from the item's Tag, when one is selected.
            if (p["depoPK"] == DBNull.Value && radDropDownList1.SelectedIndex != -1)
            {
                p["depoPK"] = radDropDownList1.SelectedItem.Tag;
                p["depoName"] = radDropDownList1.SelectedItem.Text;
            }
            return p;
        }

        static long Long(object value)
        {
            // null, DBNull and empty text give 0; other values go to Convert.ToInt64, which throws
            // on text that is not a whole number.
            return value == null || value == DBNull.Value || Convert.ToString(value) == string.Empty ? 0 : Convert.ToInt64(value);
        }

        static double Double(object value)
        {
            return value == null || value == DBNull.Value || Convert.ToString(value) == string.Empty ? 0 : Convert.ToDouble(value);
        }

        private void grid1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            tolidFormuleBody item = grid1.Rows[e.RowIndex].Tag as tolidFormuleBody;
            string col = grid1.Columns[e.ColumnIndex].Name;
            if (col == "code")
            {
                DataRow p = FindProduct(grid1[e.ColumnIndex, e.RowIndex].Value);
                if (p == null)
                {
                    return;
                }
                // Only the untagged blank row creates a new material: the item joins
                // tolidFormuleBody, the row is tagged and a new blank row is added below. A new
                // code on a tagged row swaps the product but keeps the item's pk, quan and
                // description.
                if (item == null)
                {
                    item = new tolidFormuleBody();
                    // A new material gets fixed unit labels and a unit scale of 1 here;
                    // FindProduct's row fills the rest below.
                    item.unitType = "واحد3";
                    item.unitTypeBig = "واحد2";
                    item.unitScale = 1;
                    item.description = string.Empty;
                    tolidFormuleBody.Add(item);
                    grid1.Rows[e.RowIndex].Tag = item;
                    BlankRow(grid1);
                }
                item.productPK = Long(p["pk"]);
                item.productCode = Long(p["code"]);
                item.productName = p["name"].ToString();
                item.productSerial = p["serialNo"].ToString();
                item.depoPK = Long(p["depoPK"]);
                item.depoName = p["depoName"].ToString();
                item.unitPK = Long(p["unitPK"]);
                item.unitName = p["unitName"].ToString();
                item.unitPKBig = Double(p["littleUnit"]);
                item.unitNameBig = p["unitNameBig"].ToString();
                item.unitScaleBig = Double(p["thirdScale"]);
                ShowRow(grid1, e.RowIndex, "", item.productCode, item.productName, item.productSerial, item.unitName, item.depoName, item.quan, item.description);
                SetRowNo();
                // The edited row is the current one, so its substitutes are listed again.
                Grid2_Show();
            }
            else if (item != null && col == "quan")
            {
                // littleUnitQuantity follows quan, and empty input stores 0; on the blank row
                // there is no item, so quan and description edits are not stored.
                item.quan = Double(grid1[e.ColumnIndex, e.RowIndex].Value);
                item.littleUnitQuantity = item.quan;
            }
            else if (item != null && col == "description")
            {
                item.description = Convert.ToString(grid1[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        private void grid2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Substitutes belong to the current material; with none current, e.g. grid1's blank
            // row, edits in grid2 are not stored.
            tolidFormuleBody body = CurrentBody();
            if (body == null)
            {
                return;
            }
            tolidFormuleReplace item = grid2.Rows[e.RowIndex].Tag as tolidFormuleReplace;
            string col = grid2.Columns[e.ColumnIndex].Name;
            if (col == "code2")
            {
                DataRow p = FindProduct(grid2[e.ColumnIndex, e.RowIndex].Value);
                if (p == null)
                {
                    return;
                }
                if (item == null)
                {
                    item = new tolidFormuleReplace();
                    item.unitType = "واحد3";
                    item.unitTypeBig = "واحد2";
                    item.unitScale = 1;
                    item.description = string.Empty;
                    body.tolidFormuleReplace.Add(item);
                    grid2.Rows[e.RowIndex].Tag = item;
                    BlankRow(grid2);
                }
                item.productPK = Long(p["pk"]);
                item.productCode = Long(p["code"]);
                item.productName = p["name"].ToString();
                item.productSerial = p["serialNo"].ToString();
                item.depoPK = Long(p["depoPK"]);
                item.depoName = p["depoName"].ToString();
                item.unitPK = Long(p["unitPK"]);
                item.unitName = p["unitName"].ToString();
                item.unitPKBig = Double(p["littleUnit"]);
                item.unitNameBig = p["unitNameBig"].ToString();
                item.unitScaleBig = Double(p["thirdScale"]);
                ShowRow(grid2, e.RowIndex, "", item.productCode, item.productName, item.unitName, item.depoName, item.quan, item.description);
                // Renumbering gives the new substitute its priority, its position in grid2.
                SetRowNo2();
            }
            else if (item != null && col == "quan2")
            {
                item.quan = Double(grid2[e.ColumnIndex, e.RowIndex].Value);
                item.littleUnitQuantity = item.quan;
            }
            else if (item != null && col == "description2")
            {
                item.description = Convert.ToString(grid2[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        tolidFormuleBody CurrentBody()
        {
            // null when grid1 has no current row or when the current row is the untagged blank
            // row.
            return grid1.CurrentRow == null ? null : grid1.CurrentRow.Tag as tolidFormuleBody;
        }

        private void grid1_SelectionChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including those caused by clearing or filling grid1,
            // so grid2 follows the current material.
            Grid2_Show();
        }

        /// <summary>Lists the substitutes of the current material in grid2.</summary>
        void Grid2_Show()
        {
            // grid2 is rebuilt from the list each time, so any substitute data must live in the
            // items and not only in the cells.
            grid2.Rows.Clear();
            tolidFormuleBody body = CurrentBody();
            if (body == null)
            {
                return;
            }
            foreach (tolidFormuleReplace r in body.tolidFormuleReplace)
            {
                int row = grid2.Rows.Add();
                grid2.Rows[row].Tag = r;
                ShowRow(grid2, row, "", r.productCode, r.productName, r.unitName, r.depoName, r.quan, r.description);
            }
            BlankRow(grid2);
            SetRowNo2();
        }

        private void grid1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            tolidFormuleBody item = e.Row.Tag as tolidFormuleBody;
            if (item != null)
            {
                // A nonzero pk means the material is saved, so its pk is kept for deletion; an
                // unsaved one is only dropped from the list, and the blank row has no item.
                if (item.pk != 0)
                {
                    deletedRowsBodyPK.Add(item.pk);
                }
                tolidFormuleBody.Remove(item);
            }
        }

        private void grid2_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            tolidFormuleReplace item = e.Row.Tag as tolidFormuleReplace;
            tolidFormuleBody body = CurrentBody();
            if (item != null && body != null)
            {
                if (item.pk != 0)
                {
                    deletedRowsReplacePK.Add(item.pk);
                }
                body.tolidFormuleReplace.Remove(item);
                // UserDeletingRow fires while the row is still in grid2, so renumbering is posted
                // with BeginInvoke to run after the removal; e.g. deleting the second of three
                // substitutes leaves priorities 1 and 2.
                BeginInvoke((MethodInvoker)SetRowNo2);
            }
        }

        /// <summary>Numbers the materials; right after the list (firstLoad) it first takes the formula chosen there.</summary>
        void SetRowNo()
        {
            if (firstLoad)
            {
                // firstLoad is cleared before Activated runs, so this happens once per setting.
                firstLoad = false;
                TolidFormule_Activated(this, EventArgs.Empty);
            }
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                // Only rows holding an item are numbered, with grid position plus one; the blank
                // row stays empty.
                if (grid1.Rows[i].Tag != null)
                {
                    grid1["rowNo", i].Value = i + 1;
                }
            }
        }

        /// <summary>Numbers the substitutes; a substitute's priority is its place in grid2.</summary>
        void SetRowNo2()
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                tolidFormuleReplace r = grid2.Rows[i].Tag as tolidFormuleReplace;
                if (r != null)
                {
                    // Priority follows position each time this runs, so reordering the rows
                    // reorders the priorities.
                    r.priority = i + 1;
                    grid2["rowNo2", i].Value = i + 1;
                }
            }
        }

        /// <summary>Every line and substitute needs a unit and an amount.</summary>
        bool CheckUnit()
        {
            for (int i = 0; i < tolidFormuleBody.Count; i++)
            {
                // Each material is checked, then its substitutes; the message names the product
                // and the material's list position plus one, even when a substitute fails.
                List<object[]> items = new List<object[]> { new object[] { tolidFormuleBody[i].unitPK, tolidFormuleBody[i].quan, tolidFormuleBody[i].productName } };
                foreach (tolidFormuleReplace r in tolidFormuleBody[i].tolidFormuleReplace)
                {
                    items.Add(new object[] { r.unitPK, r.quan, r.productName });
                }
                foreach (object[] it in items)
                {
                    // A unitPK of 0, or a quan of 0 or less, fails the check.
                    if ((long)it[0] == 0 || (double)it[1] <= 0)
                    {
                        MessageBox.Show("واحد یا مقدار کالای " + it[2] + " در ردیف " + (i + 1) + " مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        return false;
                    }
                }
            }
            // An empty formula passes the loop untouched and is stopped here.
            if (tolidFormuleBody.Count == 0)
            {
                MessageBox.Show("کالاهای فرمول وارد نشده اند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return false;
            }
            return true;
        }

        /// <summary>Every line and substitute needs a warehouse that exists.</summary>
        bool CheckDepo()
        {
            for (int i = 0; i < tolidFormuleBody.Count; i++)
            {
                List<long> depos = new List<long> { tolidFormuleBody[i].depoPK };
                foreach (tolidFormuleReplace r in tolidFormuleBody[i].tolidFormuleReplace)
                {
                    depos.Add(r.depoPK);
                }
                foreach (long depo in depos)
                {
                    // One query per material and substitute; a depoPK, 0 included, passes only if
                    // a depo row with that pk exists.
                    if (DBManagement.MainAction.PublicSelectParams("select pk from depo where pk = @pk", "@pk", depo).Rows.Count < 1)
                    {
                        MessageBox.Show("انبار کالای ردیف " + (i + 1) + " مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        return false;
                    }
                }
            }
            return true;
        }

        void moveUp2()
        {
            Move2(-1);
        }

        void moveDown2()
        {
            Move2(1);
        }

        /// <summary>Moves the current substitute one place up (-1) or down (1) in priority.</summary>
        void Move2(int step)
        {
            tolidFormuleBody body = CurrentBody();
            if (body == null || grid2.CurrentRow == null)
            {
                return;
            }
            tolidFormuleReplace r = grid2.CurrentRow.Tag as tolidFormuleReplace;
            int i = body.tolidFormuleReplace.IndexOf(r);
            // Nothing moves for the blank row (IndexOf gives -1), for the first item moved up or
            // for the last moved down.
            if (i < 0 || i + step < 0 || i + step >= body.tolidFormuleReplace.Count)
            {
                return;
            }
            // Swaps the item with its neighbour; e.g. [A, B, C] with B current and step -1 gives
            // [B, A, C].
            body.tolidFormuleReplace[i] = body.tolidFormuleReplace[i + step];
            body.tolidFormuleReplace[i + step] = r;
            // Redrawing renumbers the priorities, then the cursor follows the moved item to its
            // new row.
            Grid2_Show();
            grid2.CurrentCell = grid2["code2", i + step];
        }
    }
}
