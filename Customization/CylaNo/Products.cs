/*
 * Event handlers and helpers for the Products form, one part of a partial class, that work on a
 * product list bound to grid1 and on an entry panel for a single product. Rows are ticked in grid1
 * with Space. The delete handler walks the ticked rows, checks each product against factorBody,
 * anbartoanbar and the 'avaledore' header, and deletes a free product and its related rows with
 * SQL built as strings and scoped by Public.PublicVars.fpCode. textBox4 filters grid1 as the user
 * types, in one of two search modes, and the tree sets groupCode. GetInfoSize lays out a
 * length-by-width value grid in grid5 from three CylaNo tables, and the keyboard handlers move
 * focus between the fields and click the toolbar buttons.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System.Drawing;

namespace Customization.CylaNo
{
    public partial class Products : Form
    {
        /// <summary>
        /// Deletes each ticked product in grid1 that has no recorded use, after one access check
        /// and one confirmation. Each blocked product gets its own message and is skipped, and the
        /// remaining rows are still processed. grid1_Refresh runs only once, after the loop, so the
        /// loop walks the grid rows as they were bound when it started.
        /// </summary>
        void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // This first productsDel check stops the whole action before any prompt. The same
                // right is checked again for each row just before its delete.
                if (Public.CommonHelpers.HasAccessIUD("productsDel") != true)
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام عمل حذف نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                // When nothing is ticked, the current row is ticked so that only that product is
                // deleted. This needs a current row; without one the error goes to the outer
                // catch.
                if (Public.CommonHelpers.GridHasTikTelerik(grid1, "tik1") == false)
                {
                    grid1.Rows[grid1.CurrentRow.Index].Cells["tik1"].Value = true;
                }

                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این کالاها را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        bool canDelete = false;
                        // The inner while handles blocked rows by itself: a blocked row shows a
                        // message, advances i and tests the next row. It leaves by break with
                        // canDelete true at the first deletable row, or with canDelete false at an
                        // unticked row or past the end. Example: rows 0 to 2 are ticked and row 0
                        // has factorBody use; a message shows, i becomes 1, row 1 passes, row 1 is
                        // deleted, and the for moves on to row 2.
                        while (i < grid1.Rows.Count && Convert.ToBoolean(grid1.Rows[i].Cells["tik1"].Value) == true)
                        {
                            // The row made current here is the one that getInfo runs against, and
                            // the queries and deletes below read pk and name from it.
                            grid1.CurrentRow = grid1.Rows[i];
                            getInfo();
                            
                             DataTable repet=new DataTable();
                            // Deletion is blocked by any factorBody line for this product, within
                            // the current fpCode, whose header has a factorType other than
                            // 'avaledore'.
                            repet = Public.DBManagement.MainAction.PublicSelect("select productPK from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.factorType <> 'avaledore' and factorbody.productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and factorbody.fpCode = " + Public.PublicVars.fpCode);
                            if(repet.Rows.Count>=1)
                            {
                                MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentRow.Index].Cells["name"].Value + " در فاکتورها دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                i++;
                                continue;
                            }

                            // A row in anbartoanbar for this product in the current fpCode also
                            // blocks deletion.
                            repet = Public.DBManagement.MainAction.PublicSelect("select productPK from anbartoanbar where productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and anbartoanbar.fpCode = " + Public.PublicVars.fpCode);
                            if (repet.Rows.Count >= 1)
                            {
                                MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentRow.Index].Cells["name"].Value + "  در انتقال بین انبارها دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                i++;
                                continue;
                            }

                            DataTable avalDore = new DataTable();
                            // From here on, the only remaining tie is the 'avaledore' header. If
                            // the fpCode has no such header, the product can go. When there are
                            // several, only the first returned row is used.
                            avalDore = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorType = 'avaledore' and fpCode = " + Public.PublicVars.fpCode);
                            if (avalDore.Rows.Count < 1)
                            {
                                canDelete = true;
                                break;
                            }

                            DataTable avalDoreBody = new DataTable();
                            // If that header has no body line for this product, nothing else ties
                            // the product and it can be deleted.
                            avalDoreBody = Public.DBManagement.MainAction.PublicSelect("select * from factorBody where headerCode = " + avalDore.Rows[0]["pk"] + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and fpCode = " + Public.PublicVars.fpCode);
                            if (avalDoreBody.Rows.Count < 1)
                            {
                                canDelete = true;
                                break;
                            }

                            DataTable checkProductInAvalDore = new DataTable();
                            // This test is on shheader rows with type 41 for the fpCode and does
                            // not look at the product. If any such row exists, a product that
                            // appears in the 'avaledore' body is blocked. If none exists, the
                            // product is deleted, and its line in that body is removed further
                            // down.
                            checkProductInAvalDore = Public.DBManagement.MainAction.PublicSelect("select * from shheader where type = 41 and fpcode = " + Public.PublicVars.fpCode);
                            if (checkProductInAvalDore.Rows.Count < 1)
                            {
                                canDelete = true;
                                break;
                            }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentRow.Index].Cells["name"].Value + "  در سند افتتاحیه استفاده شده و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                i++;
                                continue;
                            }
                        }

                        // canDelete is still false when the while stopped at an unticked row or
                        // ran past the last row. In that case the for just advances.
                        if (canDelete == false)
                            continue;

                        if (Public.CommonHelpers.HasAccessIUD("productsDel") == true)
                        {
                            // For each deleted product, the shared UsersHistory object is reset,
                            // filled field by field and inserted before any of that product's rows
                            // are removed.
                            Public.DBManagement.MainDB.UsersHistory.Reset();
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.CommonHelpers.GetCurrentDate();
                            // The description uses the trimmed text of textBox1 as it stands at
                            // this point.
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف کالا " + textBox1.Text.Trim();
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.CommonHelpers.GetCurrentTime();
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                            Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "products";
                            Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
                            long productCode;
                            // productToPriceType is matched on the product code in nTextBox1, not
                            // on pk. If that text does not parse as an integer, only this delete
                            // is skipped and the others still run.
                            if (long.TryParse(nTextBox1.SimpleText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out productCode))
                                Public.DBManagement.MainAction.PublicIUD("delete from productToPriceType where productCode = " + productCode.ToString(System.Globalization.CultureInfo.InvariantCulture) + " and fpCode = " + Public.PublicVars.fpCode);

                            // Each of the following deletes is a separate call keyed on the
                            // current row's pk. An exception in any of them goes to the outer
                            // catch, which ends the loop for the remaining rows.
                            Public.DBManagement.MainAction.PublicIUD("delete from NorvofenBazoo where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);

                            Public.DBManagement.MainAction.PublicIUD("delete from products where fpCode = " + Public.PublicVars.fpCode + " and pk = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);

                            Public.DBManagement.MainAction.PublicIUD("delete from CylaNoLength where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                            Public.DBManagement.MainAction.PublicIUD("delete from CylaNoWidth where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                            Public.DBManagement.MainAction.PublicIUD("delete from CylaNoSize where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);

                            // productsAvvaleDore and NS are filtered by productPk only, with no
                            // fpCode condition.
                            Public.DBManagement.MainAction.PublicIUD("delete from productsAvvaleDore where productPk = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                            Public.DBManagement.MainAction.PublicIUD("delete from NS where productPk = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);

                            toolStripStatusLabel1.Text = string.Empty;

                            DataTable tplFactotHeader = new DataTable();
                            // The 'avaledore' header is looked up again, and the product's body
                            // line under its first row is removed. When there is no such header,
                            // nothing is done here.
                            tplFactotHeader = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorType = 'avaledore' and fpCode = " + Public.PublicVars.fpCode);
                            if (tplFactotHeader.Rows.Count < 1)
                            {
                            }
                            else
                                Public.DBManagement.MainAction.PublicIUD("delete from factorBody where productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " and fpCode = " + Public.PublicVars.fpCode + " and headercode = " + tplFactotHeader.Rows[0]["pk"]);

                            DataTable tpp = new DataTable();
                            string newName = string.Empty;
                            // With more than three rows, selectedPK is set to the pk of the row
                            // above, or of the row below when the current row is the first. With
                            // three rows or fewer, selectedPK keeps its earlier value.
                            if (grid1.Rows.Count > 3)
                                if (grid1.CurrentRow.Index == 0)
                                    selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index + 1].Cells["pk"].Value);
                                else
                                    selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index - 1].Cells["pk"].Value);
                           
                        }
                        else
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    // The grid is rebuilt and success is reported once for the whole pass, even
                    // when some rows were blocked.
                    grid1_Refresh();
                    Public.CommonHelpers.SuccessMessage();
                }
            }
            catch (Exception ex)
            {
                // On any error the message is shown and a refresh is attempted, so the grid is
                // rebuilt from the database; a failure of that refresh is ignored.
                MessageBox.Show(ex.Message);
                try { grid1_Refresh(); } catch { }
            }
        }

        void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The selected node's Tag must convert to long. It becomes the current groupCode, the
            // third grid is reloaded for it, and afterSelect is set.
            groupCode = Convert.ToInt64(treeView1.SelectedNode.Tag);
            RadGrid3_Refresh(groupCode);
            afterSelect = true;
        }

        void Products_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key code is first passed to MainForm.CallHotWideKey as an int, and then the
            // form's own shortcuts below are tested.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            // Escape closes one layer per press: the visible radGridView1 first, otherwise
            // radGridView2, and the form itself only when neither list is shown.
            if (e.KeyCode == Keys.Escape)
            {
                if (radGridView1.Visible == true)
                    radGridView1.Visible = false;

                else if (radGridView2.Visible == true)
                    radGridView2.Visible = false;

                else
                    this.Close();
            }

            if (e.KeyCode == Keys.Insert)
                toolStripButton1.PerformClick();

            // Pressing Up on the first row of the radGridView2 list sends focus back to textBox1,
            // the box the list is placed under.
            if (e.KeyCode == Keys.Up)
                if (radGridView2.Focused == true)
                    if (radGridView2.CurrentCell.RowIndex == 0)
                        textBox1.Focus();


            if (e.KeyCode == Keys.F2)
            {
                toolStripButton2.PerformClick();
            }

            // Shift is not tested here, so Ctrl+Shift+D also clicks the delete button.
            if (e.KeyCode == Keys.D && e.Control == true)
            {
                toolStripButton3.PerformClick();
            }

            // Ctrl+Shift+S opens alvatia.
            if ((e.KeyCode ==Keys.S) && (e.Shift==true) && (e.Control==true))
            {
                alvatia();
            }
        }
    
        void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.Yellow;
        }

        void RadGrid2_Select()
        {
            // Copies the name from the list's current row into textBox1, hides the list and
            // focuses the box. This needs a current cell in radGridView2.
            textBox1.Text = radGridView2.Rows[radGridView2.CurrentCell.RowIndex].Cells["name"].Value.ToString();
            radGridView2.Visible = false;
            textBox1.Focus();
        }

        void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
            radGridView3.Visible = false;

            DataTable tpl = new DataTable();
            // Entering textBox1 hides radGridView3. When settingkharidForoosh has showTekrariList
            // equal to 1 for the fpCode, radGridView2 is shown directly under the box, at the same
            // width and 200 pixels tall. Without a settings row, the list is left as it was.
            tpl = Public.DBManagement.MainAction.PublicSelect("select showTekrariList from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);
            if (tpl.Rows.Count < 1)
            {

            }
            else
            {
                if (Convert.ToInt16(tpl.Rows[0]["showTekrariList"]) == 1)
                {
                    radGridView2.Visible = true;
                    radGridView2.Top = textBox1.Top + textBox1.Height;
                    radGridView2.Left = textBox1.Left;
                    radGridView2.Width = textBox1.Width;
                    radGridView2.Height = 200;
                }
            }
        }
     
        void comboBox2_Enter(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.Yellow;
            radGridView3.Visible = false;
        }

        void comboBox2_Leave(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.White;
        }

        void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
            // The status label is cleared first so a warning about an earlier name does not remain
            // after the name changes.
            toolStripStatusLabel1.Text = string.Empty;

            // Outside edit status, and only when tekrariProduct is "1", the trimmed name is looked
            // up in products for the fpCode. If it already exists, a warning is written to the
            // status bar; entry is not stopped.
            if (status != "edit")
            {
                DataTable howToEnteredProduct = new DataTable();
                howToEnteredProduct = Public.DBManagement.MainAction.PublicSelect("select tekrariProduct from settingkharidForoosh where fpCode = " + Public.PublicVars.fpCode);
                if (howToEnteredProduct.Rows.Count < 1)
                {
                    return;
                }
                else
                {
                    if (howToEnteredProduct.Rows[0]["tekrariProduct"].ToString() == "1")
                    {
                        DataTable table3 = new DataTable();
                        // Single quotes are doubled so that a name such as a'b stays one SQL
                        // string literal.
                        table3 = Public.DBManagement.MainAction.PublicSelect("select name from products where name  = '" + textBox1.Text.Trim().Replace("'", "''") + "' and fpCode = " + Public.PublicVars.fpCode);
                        if (table3.Rows.Count < 1)
                        {
                            return;
                        }

                        toolStripStatusLabel1.Text = "این کالا قبلا ثبت شده است";
                    }
                }
            }
        }
       
        void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
        }
        
        void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves along the entry chain: nTextBox1, then textBox1, then comboBox2, then
            // comboBox1, where Enter clicks toolStripButton2.
            if (e.KeyChar == '\r')
                textBox1.Focus();
        }
        
        void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Before passing focus on, textBox1 also hides its radGridView2 list.
                radGridView2.Visible = false;
                comboBox2.Focus();
            }
        }
        
        void comboBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                toolStripButton2.PerformClick();
        }

        void comboBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                comboBox1.Focus();
        }

        void treeView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                grid3.Focus();
        }

        /// <summary>
        /// Unchecks every node in the tree by running ClearChecks on each root; ClearChecks
        /// recurses into all children.
        /// </summary>
        void tvCheckBoxesClear(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
                ClearChecks(n);
        }

        void ClearChecks(TreeNode treeNode)
        {
            if (treeNode.Checked == true)
                treeNode.Checked = false;

            foreach (TreeNode tn in treeNode.Nodes)
                ClearChecks(tn);
        }

        /// <summary>
        /// Turns yellow, and selects in treeView1, each node whose Tag text equals txtFind, by
        /// visiting every root and its descendants through HighlightFound.
        /// </summary>
        void HighlightFoundInTree(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
                HighlightFound(n);
        }

        /// <summary>
        /// Runs TakeHighlightedGroupCode over every root so the group code is read from the node
        /// that HighlightFound marked.
        /// </summary>
        void TakeHighlightedGroupCodeInTree(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
                TakeHighlightedGroupCode(n);
        }

        void HighlightFound(TreeNode treeNode)
        {
            // Each visited node first has its colour cleared and its tree's selection removed. It
            // is then compared with txtFind as a string, and a match turns yellow and becomes
            // treeView1's SelectedNode. Children are visited after their parent.
            treeNode.BackColor = Color.Empty;
            treeNode.TreeView.SelectedNode = null;

            if (treeNode.Tag.ToString() == txtFind)
            {
                treeNode.BackColor = Color.Yellow;
                treeView1.SelectedNode = treeNode;
            }
            else
                treeNode.BackColor = Color.Empty;

            foreach (TreeNode tn in treeNode.Nodes)
                HighlightFound(tn);
        }

        /// <summary>
        /// Takes the group code from the node highlighted by HighlightFound and clears the colour
        /// of every other node.
        /// </summary>
        void TakeHighlightedGroupCode(TreeNode treeNode)
        {
            // If several nodes are yellow, the last one visited wins, because each match
            // overwrites groupCode. If none is yellow, groupCode keeps its earlier value. Yellow
            // nodes keep their colour.
            if (treeNode.BackColor == Color.Yellow)
                groupCode = Convert.ToInt64(treeNode.Tag);
            else
                treeNode.BackColor = Color.Empty;

            foreach (TreeNode tn in treeNode.Nodes)
                TakeHighlightedGroupCode(tn);
        }

        void buttonX2_Click(object sender, EventArgs e)
        {
            // Prepares the fields for a new product. nTextBox1 gets what maxNumber returns for the
            // Code column of products in this fpCode, the text boxes are emptied, nTextBox4 is set
            // to 0.0, and focus goes to textBox1.
            nTextBox1.Text = Public.CommonHelpers.maxNumber("Code", "products", Public.PublicVars.fpCode).ToString();
            textBox1.Text = string.Empty;
            textBox2.Text = string.Empty;
            textBox5.Text = string.Empty;
            textBox3.Text = string.Empty;
            nTextBox4.Text = "0.0";
            textBox1.Focus();
            radGridView3.Visible = false;
        }

        void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // In nTextBox1, Insert starts a new product, Up goes to grid1 and Down goes to
            // textBox1.
            if (e.KeyCode == Keys.Insert)
                buttonX2.PerformClick();

            if (e.KeyCode == Keys.Up)
                grid1.Focus();

            if (e.KeyCode == Keys.Down)
                textBox1.Focus();
        }

        void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                nTextBox1.Focus();

            if (e.KeyCode == Keys.Down)
                radGridView2.Focus();
        }
       
        void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            // && binds more tightly than ||, so this condition means Ctrl+D or a plain Delete.
            if (e.KeyCode == Keys.D && e.Control == true || e.KeyCode == Keys.Delete)
                toolStripButton3.PerformClick();

            if (e.KeyCode == Keys.Left)
                nTextBox1.Focus();
        }
     
        void textBox4_TextChanged(object sender, EventArgs e)
        {
            // In search modes 1 and 2, grid1 is always bound to the query result, even an empty
            // one, so a search with no match empties the grid. Only products of type 1 in the
            // current fpCode are listed, sorted by name. An emptied box reloads the full list, and
            // both modes run the same query for it.
            if (textBox4.Text == string.Empty)
            {
                if (searchMode == "1")
                {
                    DataTable table2 = new DataTable();
                    table2 = Public.DBManagement.MainAction.PublicSelect("select code,pk,name,serialNo as serial,barcode from products where type = 1 and fpCode = " + Public.PublicVars.fpCode + " order by name");
                    if (table2.Rows.Count < 1)
                    {
                        grid1.DataSource = table2;
                    }
                    else
                    {
                        grid1.DataSource = table2;
                    }
                }
                if (searchMode == "2")
                {
                    DataTable table2 = new DataTable();
                    table2 = Public.DBManagement.MainAction.PublicSelect("select code,pk,name,serialNo as serial,barcode from products where type = 1 and fpCode = " + Public.PublicVars.fpCode + " order by name");
                    if (table2.Rows.Count < 1)
                    {
                        grid1.DataSource = table2;
                    }
                    else
                    {
                        grid1.DataSource = table2;
                    }
                }
                return;
            }
            else
            {
                // A trailing Persian yeh (ی) causes every ی in the text to be replaced with the
                // Arabic yeh (ي), and the caret is placed at the end. Assigning Text raises this
                // handler again with the converted text, which no longer ends in ی. That inner
                // call runs the search, and then this outer call runs it once more.
                if (textBox4.Text.Substring(textBox4.Text.Length - 1, 1) == "ی")
                {
                    textBox4.Text = textBox4.Text.Replace("ی", "ي");
                    textBox4.Select(textBox4.Text.Length, 1);
                }

                if (searchMode == "1")
                {
                    string searchItem = string.Empty;
                    // Mode 1 matches anywhere in a field. A % splits the text into terms that must
                    // all occur in name, in any order: "ab%cd" gives ( name like('%ab%') and name
                    // like('%cd%')). A leading % leaves an empty first term, giving like('%%').
                    if (textBox4.Text.Contains("%") == true)
                    {
                        char[] del1 = new char[] { '%' };
                        string[] qwe1 = textBox4.Text.Split(del1);

                        for (int j = 0; j < qwe1.Length; j++)
                        {
                            if (j == 0)
                                searchItem = "( name like('%" + qwe1[j].Trim().Replace("'", "''") + "%')";
                            else
                                searchItem = searchItem + " and name like('%" + qwe1[j].Trim().Replace("'", "''") + "%')";
                        }

                        searchItem = searchItem + ")";
                    }
                    else
                    {
                        searchItem = " name like('%" + textBox4.Text.Trim().Replace("'", "''") + "%')";
                    }

                    DataTable table = new DataTable();
                    // serialNo, barcode and code are each tested against the whole trimmed text,
                    // including any %, and these tests are ORed with the name condition.
                    table = Public.DBManagement.MainAction.PublicSelect("select code,pk,name,serialNo as serial,barcode from products where type = 1 and fpCode = " + Public.PublicVars.fpCode + " and ( " + searchItem + " or (serialNo like ('%" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (barcode like ('%" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (code like ('%" + textBox4.Text.Trim().Replace("'", "''") + "%'))) order by name");
                    if (table.Rows.Count < 1)
                    {
                        grid1.DataSource = table;
                        return;
                    }
                    else
                    {
                        grid1.DataSource = table;
                    }
                }

                if (searchMode == "2")

                {
                    DataTable table = new DataTable();
                    // Mode 2 matches from the start of name, serialNo, barcode or code: "ab" gives
                    // like('ab%') for each of them.
                    table = Public.DBManagement.MainAction.PublicSelect("select code,pk,name,serialNo as serial,barcode from products where type = 1 and fpCode = " + Public.PublicVars.fpCode + " and ((name like ('" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (serialNo like ('" + textBox4.Text.Trim().Replace("'", "''") + "%'))  or (barcode like ('" + textBox4.Text.Trim().Replace("'", "''") + "%')) or (code like ('" + textBox4.Text.Trim().Replace("'", "''") + "%'))) order by name");
                    if (table.Rows.Count < 1)
                    {
                        grid1.DataSource = table;
                        return;
                    }
                    else
                    {
                        grid1.DataSource = table;
                    }
                }
            }
        }

        void textBox4_Enter(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.Yellow;
            radGridView3.Visible = false;
        }

        void textBox4_Leave(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.White;
        }

        void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            // Down moves from the search box into the list, and Up on the list's first row moves
            // back to the search box.
            if (e.KeyCode == Keys.Down)
                grid1.Focus();
        }
    
        void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return on a grid row moves focus to textBox1.
            if (e.KeyCode == Keys.Return)
            {
                textBox1.Focus();
            }

            if (e.KeyCode == Keys.Up)
            {
                if (grid1.CurrentRow != null && grid1.CurrentRow.Index == 0)
                    textBox4.Focus();
            }

            // Space toggles the row's tik1 flag, which the delete handler reads. It colours the
            // first three cells yellow when the row is ticked and white when it is not.
            // CustomizeFill is set so that the Telerik cell style applies the BackColor.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid1.Rows.Count > 0)
                    {
                        if (Convert.ToBoolean(grid1.Rows[grid1.CurrentRow.Index].Cells["tik1"].Value) == false)
                        {
                            grid1.Rows[grid1.CurrentRow.Index].Cells["tik1"].Value = true;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[0].Style.CustomizeFill = true;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[1].Style.CustomizeFill = true;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[2].Style.CustomizeFill = true;

                            grid1.Rows[grid1.CurrentRow.Index].Cells[0].Style.BackColor = Color.Yellow;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[1].Style.BackColor = Color.Yellow;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[2].Style.BackColor = Color.Yellow;
                        }
                        else
                        {
                            grid1.Rows[grid1.CurrentRow.Index].Cells["tik1"].Value = false;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[0].Style.CustomizeFill = true;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[1].Style.CustomizeFill = true;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[2].Style.CustomizeFill = true;

                            grid1.Rows[grid1.CurrentRow.Index].Cells[0].Style.BackColor = Color.White;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[1].Style.BackColor = Color.White;
                            grid1.Rows[grid1.CurrentRow.Index].Cells[2].Style.BackColor = Color.White;
                        }

                        try
                        {
                            // The current row then moves down one so that repeated Space presses
                            // tick a run of rows; on the last row it stays put. Errors from this
                            // move are ignored.
                            if (grid1.Rows.Count - 1 == grid1.CurrentRow.Index)
                                grid1.CurrentRow = grid1.Rows[grid1.CurrentRow.Index];
                            else
                                grid1.CurrentRow = grid1.Rows[grid1.CurrentRow.Index + 1];
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Builds grid5 as a matrix for the current grid1 product: one column per cylanoLength row
        /// and one row per cylanoWidth row, both sorted by [order], with cells filled from
        /// cylanoSize. With no lengths the grid stays empty, with no widths it has only columns,
        /// and with no sizes its cells stay blank.
        /// </summary>
        void GetInfoSize()
        {
            try
            {
                grid5.Rows.Clear();
                grid5.Columns.Clear();
                DataTable dtLenght = new DataTable();
                dtLenght = Public.DBManagement.MainAction.PublicSelect("select * from cylanoLength where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " order by [order]");

                if (dtLenght.Rows.Count < 1)
                {
                    return;
                }

                // Each column's Name is the length pk and its header is the length value; the cell
                // matching below compares against this Name.
                for (int l = 0; l < dtLenght.Rows.Count; l++)
                    grid5.Columns.Add(dtLenght.Rows[l]["pk"].ToString(), dtLenght.Rows[l]["length"].ToString());

                dtLenght = Public.DBManagement.MainAction.PublicSelect("select * from cylanoWidth where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value + " order by [order]");
                if (dtLenght.Rows.Count < 1)
                    return;

                // Adds one grid row per width. Each row header shows the width, and the row Tag
                // keeps the width pk for matching.
                grid5.Rows.Add(dtLenght.Rows.Count);

                for (int l = 0; l < dtLenght.Rows.Count; l++)
                {
                    // Each row gets a new bold B Mitra 12 font for its cells.
                    Font fon = new Font("B Mitra", 12, FontStyle.Bold);

                    grid5.Rows[l].DefaultCellStyle.Font = fon;
                    grid5.Rows[l].HeaderCell.Value = dtLenght.Rows[l]["width"].ToString();
                    grid5.Rows[l].Tag = dtLenght.Rows[l]["pk"];
                }


                dtLenght = Public.DBManagement.MainAction.PublicSelect("select * from cylanoSize where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                if (dtLenght.Rows.Count < 1)
                {
                    return;
                }

                else
                {
                    // Each cell is compared with every size row and takes the one whose lengthPK
                    // equals the column Name and whose widthPK equals the row Tag, both compared
                    // as text. Tag keeps the raw val and Value holds the money text. Example:
                    // lengths 10 and 20 with pk 5 and 6, and a width with pk 9, give one row of
                    // two cells; a size row (6, 9, 1200) fills the cell under 20. When two size
                    // rows match one cell, the later one wins.
                    for (int l = 0; l < grid5.Columns.Count; l++)
                    {
                        for (int i = 0; i < grid5.Rows.Count; i++)
                        {
                            for (int j = 0; j < dtLenght.Rows.Count; j++)
                            {
                                if (dtLenght.Rows[j]["lengthPK"].ToString() == grid5.Columns[l].Name && dtLenght.Rows[j]["widthPK"].ToString() == grid5.Rows[i].Tag.ToString())
                                {
                                    grid5[l, i].Tag = dtLenght.Rows[j]["val"];
                                    grid5[l, i].Value = Public.CommonHelpers.money(dtLenght.Rows[j]["val"].ToString());
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                // Any error while building grid5 is shown as a message, and the grid is left as
                // far as it was built.
                MessageBox.Show(exc.Message);
            }
        }
    }
}
