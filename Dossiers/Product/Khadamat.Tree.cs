/*
 * Builds and maintains the group tree and the toolbar, key and focus handling for a form that
 * edits product records of type 4, keeping them within the current fpCode. tv_Refresh reads the
 * productGroupLevel rows and attaches each one under its parent through the recursive Find. The
 * new, edit and delete buttons set the shared status field, which textBox1_Leave reads to decide
 * whether to check for a repeated name. Delete refuses records that are in use, then removes the
 * product, its linked rows and its accounting rows before reloading grid1. Tree selection and the
 * highlight walks share groupCode, and the highlight search reads txtFind.
 */
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MainForm;
using Public;
using Public.DBManagement;

namespace Dossiers.Product
{
    public partial class Khadamat : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds treeView1 from scratch out of productGroupLevel rows of type 4 for the current
        /// fpCode. Each row becomes a node whose Tag is its pk and whose text is its name. A parent
        /// of 0 makes it a root, and any other parent attaches it under the node with that Tag.
        /// Failures in the queries or the copy steps end the refresh with no message, and nothing
        /// is caught in the caller.
        /// </summary>
        public void tv_Refresh()
        {
            try
            {
                ArrayList arFoldersID3 = new ArrayList();
                ArrayList arParentID3 = new ArrayList();
                ArrayList arFolderName3 = new ArrayList();
                treeView1.Nodes.Clear();

                DataTable dt55 = new DataTable();
                // The same rows are read four times in four orders and appended one after another.
                // Find skips a child whose parent node is not in the tree yet, so later passes
                // give it another chance. The Tag checks below keep repeats from being added. For
                // example, with D(pk 8, parent 0), C(pk 5, parent 8) and B(pk 2, parent 5), the
                // parent-ascending pass meets B before C and skips it. The pk-descending pass then
                // adds B under C.
                dt55 = MainAction.PublicSelect("select distinct pk,parent,name from productGroupLevel where type = 4 and fpCode = " + PublicVars.fpCode + " order by parent  ");

                DataTable dt55_1 = new DataTable();
                dt55_1 = MainAction.PublicSelect("select distinct pk,parent,name from productGroupLevel where type = 4 and fpCode = " + PublicVars.fpCode + " order by pk desc");

                DataTable dt55_2 = new DataTable();
                dt55_2 = MainAction.PublicSelect("select distinct pk,parent,name from productGroupLevel where type = 4 and fpCode = " + PublicVars.fpCode + " order by pk");

                DataTable dt55_3 = new DataTable();
                dt55_3 = MainAction.PublicSelect("select distinct pk,parent,name from productGroupLevel where type = 4 and fpCode = " + PublicVars.fpCode + " order by parent desc");

                // The three lists stay index-aligned: position i in each holds the pk, parent and
                // name of the same row.
                for (int i = 0; i < dt55.Rows.Count; i++)
                {
                    arFoldersID3.Add(dt55.Rows[i]["pk"]);
                    arParentID3.Add(dt55.Rows[i]["parent"]);
                    arFolderName3.Add(dt55.Rows[i]["name"]);
                }

                for (int i = 0; i < dt55_1.Rows.Count; i++)
                {
                    arFoldersID3.Add(dt55_1.Rows[i]["pk"]);
                    arParentID3.Add(dt55_1.Rows[i]["parent"]);
                    arFolderName3.Add(dt55_1.Rows[i]["name"]);
                }

                for (int i = 0; i < dt55_2.Rows.Count; i++)
                {
                    arFoldersID3.Add(dt55_2.Rows[i]["pk"]);
                    arParentID3.Add(dt55_2.Rows[i]["parent"]);
                    arFolderName3.Add(dt55_2.Rows[i]["name"]);
                }

                for (int i = 0; i < dt55_3.Rows.Count; i++)
                {
                    arFoldersID3.Add(dt55_3.Rows[i]["pk"]);
                    arParentID3.Add(dt55_3.Rows[i]["parent"]);
                    arFolderName3.Add(dt55_3.Rows[i]["name"]);
                }





                // The columns hold the pk, the name and the parent, in that order, all as strings.
                // The loop below reads them by position.
                DataTable dtFolders = new DataTable();
                dtFolders.Columns.Add("c1");
                dtFolders.Columns.Add("c2");
                dtFolders.Columns.Add("c3");
                DataRow dr = dtFolders.NewRow();
                for (int i = 0; i < arFolderName3.Count; i++)
                {
                    dr = dtFolders.NewRow();
                    dr[0] = arFoldersID3[i].ToString();
                    dr[1] = arFolderName3[i].ToString();
                    dr[2] = arParentID3[i].ToString();
                    dtFolders.Rows.Add(dr);
                }

                // This handler covers the whole placement loop. One row whose parent cannot be
                // read as a number ends the loop after a message, leaving the remaining rows
                // unplaced, but the tree is still sorted and collapsed.
                try
                {
                    foreach (DataRow drow in dtFolders.Rows)
                    {
                        TreeNode node = new TreeNode(drow[1].ToString());
                        node.Tag = drow[0];
                        Int64 id = Convert.ToInt64(drow[2].ToString().Trim());
                        // The parent search starts from each root in turn, so a child can land
                        // under a matching node at any depth.
                        if (id != 0)
                        {
                            foreach (TreeNode existingNode in this.treeView1.Nodes)
                            {
                                Find(existingNode, node, id.ToString());
                            }
                        }
                        else
                        {
                            // A root is added only when no existing root has the same pk, because
                            // each pk arrives once per pass.
                            bool isableTonew = true;
                            foreach (TreeNode existingNode in this.treeView1.Nodes)
                            {
                                if (existingNode.Tag.ToString() == node.Tag.ToString())
                                {
                                    isableTonew = false;
                                }
                            }
                            if (isableTonew)
                            {
                                treeView1.Nodes.Add(node);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                // Sorting happens after all nodes are placed, so the query order does not affect
                // the order the user sees.
                treeView1.Sort();
                treeView1.CollapseAll();

            }
            catch
            {
            }
        }

        /// <summary>
        /// Depth-first search for the node whose Tag equals ParentId. When it finds one, childnode
        /// is added under it unless a direct child with the same Tag already exists, and the search
        /// does not go below that match. When no node matches, nothing is added and no error is
        /// raised, which is what lets the later passes in tv_Refresh place the child.
        /// </summary>
        private void Find(TreeNode ParentNode, TreeNode childnode, string ParentId)
        {
            if (ParentNode.Tag.ToString() == ParentId)
            {
                bool isableTonew = true;
                foreach (TreeNode existingNode in ParentNode.Nodes)
                {
                    if (existingNode.Tag.ToString() == childnode.Tag.ToString())
                    {
                        isableTonew = false;
                    }
                }
                if (isableTonew)
                {
                    ParentNode.Nodes.Add(childnode);
                }

            }
            else
            {
                foreach (TreeNode NextNode in ParentNode.Nodes)
                {
                    Find(NextNode, childnode, ParentId);
                }
            }
        }


        /// <summary>
        /// Same search as Find, but it adds the child with no check for an existing child with the
        /// same Tag, so calling it twice for one row gives two children.
        /// </summary>
        private void Find2(TreeNode ParentNode, TreeNode childnode, string ParentId)
        {
            if (ParentNode.Tag.ToString() == ParentId)
                ParentNode.Nodes.Add(childnode);
            else
            {
                foreach (TreeNode NextNode in ParentNode.Nodes)
                {
                    Find2(NextNode, childnode, ParentId);
                }
            }
        }

        /// <summary>
        /// Resets the price2, takhfifprice2 and takhfifPercent2 cells of every grid2 row to "0",
        /// setting both the shown Value and the Tag.
        /// </summary>
        private void ClearGrid2()
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                ((DataGridView)grid2)["price2", i].Value = "0";
                ((DataGridView)grid2)["price2", i].Tag = "0";
                ((DataGridView)grid2)["takhfifprice2", i].Value = "0";
                ((DataGridView)grid2)["takhfifprice2", i].Tag = "0";
                ((DataGridView)grid2)["takhfifPercent2", i].Value = "0";
                ((DataGridView)grid2)["takhfifPercent2", i].Tag = "0";



            }
        }

        /// <summary>
        /// Starts a new record. It sets status to "new" so that textBox1_Leave runs its
        /// repeated-name check. It clears the form's fields and grids, then clicks buttonX2 to fill
        /// in the next code.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)     //new
        {
            status = "new";
            nTextBox2.Text = "0";

            // When the setting row has showTekrariList = 1, radGridView1 is laid over grid1 with
            // the same position and size. With no setting row for this fpCode, it stays as it was.
            DataTable dtSetting = MainAction.PublicSelect("select showTekrariList from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
            if (dtSetting.Rows.Count < 1)
            { }
            else
            {
                if (Convert.ToInt16(dtSetting.Rows[0]["showTekrariList"]) == 1)
                {
                    radGridView1.Top = grid1.Top;
                    radGridView1.Left = grid1.Left;
                    radGridView1.Height = grid1.Size.Height;
                    radGridView1.Width = grid1.Size.Width;
                    radGridView1.Visible = true;
                }
            }

            toolStripStatusLabel1.Text = string.Empty;
            nTextBox10.Text = "0";
            nTextBox12.Text = "0";
            nTextBox13.Text = "0";
            nTextBox14.Text = "0";
            grid6.Rows.Clear();
            productsVisitorSetting1.ClearData();
            ClearGrid2();
            grid5.Rows.Clear();
            textBox3.Text = string.Empty;


            // This runs last because buttonX2 also moves focus to textBox1. Entering textBox1 may
            // open the radGridView2 list under it.
            buttonX2.PerformClick();
        }

        /// <summary>
        /// Only switches the mode. While status is "edit", leaving textBox1 skips the repeated-name
        /// warning.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)     //edit
        {
            status = "edit";
        }

        /// <summary>
        /// Deletes every ticked row of grid1 after one confirmation, once the user passes the
        /// khadamatDel access check. For each row, use in invoices, purchase requests or warehouse
        /// transfers blocks the delete. Otherwise it writes a history entry, removes the product
        /// and its linked rows, and then removes the accounting rows whose source is 'khadamat' and
        /// whose sourcepk is that row's pk.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)     //del
        {
            try
            {

                if (!Class1.HasAccessIUD("khadamatDel"))
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام عمل حذف نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                // With no row ticked, the current row is ticked, so a single-row delete goes
                // through the same loop as a multi-row one. An empty list has nothing to delete.
                if (grid1.CurrentCell == null)
                    return;
                if (!Class1.GridHasTik(grid1, "tik1"))
                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tik1"].Value = true;

                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این خدمات را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Rows are tested by index, and grid1 is only reloaded after the loop, so
                    // indexes stay valid while rows are being deleted.
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        if (Convert.ToBoolean(grid1.Rows[i].Cells["tik1"].Value))
                        {

                            ((DataGridView)grid1).CurrentCell = ((DataGridView)grid1)["name", i];
                            // Every later query reads the pk through grid1.CurrentCell, so the
                            // line above decides which row they act on. nTextBox1 and textBox1 are
                            // also read further down, after getInfo has run.
                            getInfo();
                            
                            DataTable dt57 = new DataTable();
                            // Invoice lines count as use unless their header has factorType
                            // 'avaledore'. Any matching line skips this row with a message and
                            // moves on to the next ticked row.
                            dt57 = MainAction.PublicSelect("select productPK from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.factorType <> 'avaledore' and factorbody.productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and factorbody.fpCode = " + PublicVars.fpCode);
                            if (dt57.Rows.Count < 1)
                            { }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، خدمت " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + " در فاکتورها یا رسید و حواله دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                continue;
                            }

                            // Any line in DKBody that refers to this pk also blocks the delete for
                            // this row only.
                            dt57 = MainAction.PublicSelect("select productPK from DKBody where DKBody.productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and DKBody.fpCode = " + PublicVars.fpCode);
                            if (dt57.Rows.Count < 1)
                            { }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، خدمت " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + " در درخواست خرید دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                continue;
                            }

                            // Any row in anbartoanbar that refers to this pk is the third and last
                            // use check.
                            dt57 = MainAction.PublicSelect("select productPK from anbartoanbar where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and anbartoanbar.fpCode = " + PublicVars.fpCode);
                            if (dt57.Rows.Count < 1)
                            { }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، خدمت " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + "  در انتقال بین انبارها دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                continue;
                            }

                            // A second access right, productsDel, is needed for the actual delete.
                            // Without it, a message is shown for each ticked row and nothing is
                            // removed.
                            if (Class1.HasAccessIUD("productsDel"))
                            {
                                
                                // Reset is called before the fields are set, once for each deleted
                                // row, so every row gets its own history record.
                                MainDB.UsersHistory.Reset();

                                MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                MainDB.UsersHistory.UsersHistory_description = "حذف خدمت " + textBox1.Text.Trim();
                                MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                MainDB.UsersHistory.UsersHistory_source = "khadamat";

                                MainDB.UsersHistory.Insert(PublicVars.publicConString);
                                MainAction.PublicIUD("delete from productsMoshabeh where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                MainAction.PublicIUD("delete from visitors where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                // This delete matches on the product code read from nTextBox1, not
                                // on the grid pk.
                                MainAction.PublicIUD("delete from productToPriceType where productCode = " + Convert.ToInt64(nTextBox1.SimpleText.Trim()) + " and fpCode = " + PublicVars.fpCode);
                                MainAction.PublicIUD("delete from products where fpCode = " + PublicVars.fpCode + " and pk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                                MainAction.PublicIUD("delete from NS where productPk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                                toolStripStatusLabel1.Text = string.Empty;

                                // The accounting rows are removed top-down. For moeen, tafsili1,
                                // tafsili2 and tafsili3, the pks are read first, then the rows of
                                // the next Related table that refer to those pks are deleted, and
                                // then the rows themselves. Reading the pks after the delete would
                                // return nothing, so the related rows would stay.
                                MainAction.PublicIUD("delete from kol where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                DataTable dtgetPk = MainAction.PublicSelect("select pk from moeen where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                if (dtgetPk.Rows.Count > 0)
                                {
                                    // A product can own several moeen rows, so the Related delete
                                    // runs once for each returned pk.
                                    for (int k7 = 0; k7 < dtgetPk.Rows.Count; k7++)
                                    {
                                        MainAction.PublicIUD("delete from Tafsili1Related where moeenPK = " + dtgetPk.Rows[k7]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                    }
                                }

                                MainAction.PublicIUD("delete from moeen where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                dtgetPk = MainAction.PublicSelect("select pk from tafsili1 where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                if (dtgetPk.Rows.Count > 0)
                                {
                                    for (int k7 = 0; k7 < dtgetPk.Rows.Count; k7++)
                                    {
                                        MainAction.PublicIUD("delete from Tafsili2Related where tafsili1PK = " + dtgetPk.Rows[k7]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                    }
                                }

                                MainAction.PublicIUD("delete from tafsili1 where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                dtgetPk = MainAction.PublicSelect("select pk from tafsili2 where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                if (dtgetPk.Rows.Count > 0)
                                {
                                    for (int k7 = 0; k7 < dtgetPk.Rows.Count; k7++)
                                    {
                                        MainAction.PublicIUD("delete from Tafsili3Related where tafsili2PK = " + dtgetPk.Rows[k7]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                    }
                                }

                                MainAction.PublicIUD("delete from tafsili2 where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                dtgetPk = MainAction.PublicSelect("select pk from tafsili3 where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                if (dtgetPk.Rows.Count > 0)
                                {
                                    for (int k7 = 0; k7 < dtgetPk.Rows.Count; k7++)
                                    {
                                        MainAction.PublicIUD("delete from Tafsili4Related where tafsili3PK = " + dtgetPk.Rows[k7]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                    }
                                }

                                MainAction.PublicIUD("delete from tafsili3 where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                                // tafsili4 is the last level and has no Related table to clear
                                // first.
                                MainAction.PublicIUD("delete from tafsili4 where source = 'khadamat' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);


                                // Stores in selectedPK the pk of a row next to the deleted one:
                                // the following row when the deleted row is first, otherwise the
                                // preceding one. With three rows or fewer, selectedPK keeps its
                                // previous value.
                                if (grid1.Rows.Count>3)
                                {
                                    if (grid1.CurrentCell.RowIndex == 0)
                                        selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex + 1].Cells["pk"].Value);
                                    else
                                        selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex - 1].Cells["pk"].Value);
                                }

                            }
                            else
                                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    // The reload and the success message run once, after all ticked rows are
                    // handled, even when every row was skipped.
                    grid1_Refresh("");
                    Class1.SuccessMessage();
                }
            }
            catch (Exception ex)
            {
                // On an exception the message is shown and grid1 is reloaded, so any deletes
                // already done before the failure show up in the grid.
                MessageBox.Show(ex.Message);
                grid1_Refresh("");
            }
        }

        /// <summary>
        /// The selected node's Tag is its group pk. It becomes groupCode and drives the
        /// radGridView3 refresh, and afterSelect records that a selection has happened.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            groupCode = Convert.ToInt64(treeView1.SelectedNode.Tag);
            RadGrid3_Refresh(groupCode);
            afterSelect = true;
        }

        /// <summary>
        /// Form-level keys. The global hot-key handler runs first for every key. Escape closes the
        /// innermost open layer: radGridView1, then radGridView2, and the form only when neither
        /// list is showing. Insert, F2 and Ctrl+D act as the new, edit and delete buttons.
        /// </summary>
        private void Products_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                if (radGridView1.Visible)
                    radGridView1.Visible = false;
                else
                {
                    if (radGridView2.Visible)
                        radGridView2.Visible = false;
                    else
                        this.Close();
                }
            }

            if (e.KeyCode == Keys.Insert)
                toolStripButton1.PerformClick();


            // Pressing Up on the first row of the name list moves focus back to textBox1, which is
            // how the user gets out of the list by keyboard.
            if (e.KeyCode == Keys.Up)
            {
                if (radGridView2.Focused)
                    if (radGridView2.CurrentCell.RowIndex == 0)
                    {
                        textBox1.Focus();
                    }

            }
            if (e.KeyCode == Keys.F2)
                toolStripButton2.PerformClick();

            if (e.KeyCode == Keys.D && e.Control)
                toolStripButton3.PerformClick();
        }

        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Copies the name of the current radGridView2 row into textBox1, then hides the list and
        /// returns focus to the text box.
        /// </summary>
        private void RadGrid2_Select()
        {
            textBox1.Text = radGridView2.Rows[radGridView2.CurrentCell.RowIndex].Cells["name"].Value.ToString();
            radGridView2.Visible = false;
            textBox1.Focus();
        }

        /// <summary>
        /// The showTekrariList setting is read again each time textBox1 is entered. When it is 1,
        /// radGridView2 opens as a drop-down directly under textBox1, matching its width and 200
        /// pixels tall.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = System.Drawing.Color.Yellow;
            radGridView3.Visible = false;

            DataTable dtSetting = MainAction.PublicSelect("select showTekrariList from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
            if (dtSetting.Rows.Count < 1)
            { }
            else
            {
                if (Convert.ToInt16(dtSetting.Rows[0]["showTekrariList"]) == 1)
                {
                    radGridView2.Visible = true;
                    radGridView2.Top = textBox1.Top + textBox1.Height;
                    radGridView2.Left = textBox1.Left;
                    radGridView2.Width = textBox1.Width;
                    radGridView2.Height = 200;

                }
            }
        }

        private void comboBox2_Enter(object sender, EventArgs e)
        {
            comboBox2.BackColor = System.Drawing.Color.Yellow;
            radGridView3.Visible = false;
        }
        private void comboBox2_Leave(object sender, EventArgs e)
        {
            comboBox2.BackColor = System.Drawing.Color.White;
        }
        /// <summary>
        /// Shows a warning in the status bar when the name is already used by another type-4
        /// product in this fpCode. This only happens outside edit mode and when tekrariProduct is
        /// "1". The status text is cleared first so an old warning does not stay, and the warning
        /// never stops the user from going on.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = System.Drawing.Color.White;
            toolStripStatusLabel1.Text = string.Empty;
            if (status != "edit")
            {
                DataTable dtms = MainAction.PublicSelect("select tekrariProduct from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
                if (dtms.Rows.Count < 1)
                { return; }
                if (dtms.Rows[0]["tekrariProduct"].ToString() == "1")
                {
                    // Single quotes are doubled so that a name containing an apostrophe still
                    // forms a valid string literal in the query.
                    DataTable dt = MainAction.PublicSelect("select name from products where name  = '" + textBox1.Text.Trim().Replace("'", "''") + "' and type = 4 and fpCode = " + PublicVars.fpCode);
                    if (dt.Rows.Count < 1)
                    {
                        return;
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = "این خدمت قبلا ثبت شده است";
                        return;
                    }
                }
            }
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Pressing Enter moves through the fields in a fixed order: nTextBox1 to nTextBox14,
        /// textBox1 to comboBox2 (hiding the name list), and comboBox2 to textBox2.
        /// </summary>
        private void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                nTextBox14.Focus();
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                radGridView2.Visible = false;
                comboBox2.Focus();
            }
        }

        /// <summary>
        /// In comboBox1, Enter acts as the edit button and sets status to "edit".
        /// </summary>
        private void comboBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                toolStripButton2.PerformClick();
            }
        }

        private void comboBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {

                textBox2.Focus();
            }
        }

        private void treeView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {          }
        }

        /// <summary>
        /// Clears the check mark on every node of the given tree, walking each root and all its
        /// descendants through PrintRecursive5.
        /// </summary>
        private void tvCheckBoxesClear(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode aNode in nodes)
            {
                PrintRecursive5(aNode);
            }
        }

        private void PrintRecursive5(TreeNode treeNode)
        {
            if (treeNode.Checked)
            {
                treeNode.Checked = false;

            }
            else
            { }
            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive5(tn);
            }
        }

        /// <summary>
        /// Starts the txtFind highlight walk from every root of the given tree.
        /// </summary>
        private void CallRecursive(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode aNode in nodes)
            {
                PrintRecursive(aNode);
            }
        }

        /// <summary>
        /// Starts the walk that reads groupCode from highlighted nodes, from every root of the
        /// given tree.
        /// </summary>
        private void CallRecursive1(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode aNode in nodes)
            {
                PrintRecursive1(aNode);
            }
        }

        /// <summary>
        /// Recursively compares each node's Tag with txtFind as text. The match is painted yellow,
        /// and every other node has its colour cleared, so a highlight from an earlier search does
        /// not remain.
        /// </summary>
        private void PrintRecursive(TreeNode treeNode)
        {
            treeNode.BackColor = Color.Empty;
            treeNode.TreeView.SelectedNode = null;
            if (treeNode.Tag.ToString() == txtFind)
            {
                treeNode.BackColor = Color.Yellow;
                treeView1.SelectedNode = treeNode;
            }
            else
            {
                treeNode.BackColor = Color.Empty;

            }
            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive(tn);
            }

        }

        /// <summary>
        /// Sets groupCode from any node still painted yellow, which is what PrintRecursive leaves
        /// on the txtFind match. When several nodes are yellow, the last one in depth-first order
        /// wins. Nodes that are not yellow have their colour cleared.
        /// </summary>
        private void PrintRecursive1(TreeNode treeNode)
        {
            if (treeNode.BackColor == Color.Yellow)
                groupCode = Convert.ToInt64(treeNode.Tag);
            else
                treeNode.BackColor = Color.Empty;
            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive1(tn);
            }

        }

        /// <summary>
        /// Prepares an empty entry. nTextBox1 gets the value Class1.maxNumber returns for the Code
        /// column of products in this fpCode, the text fields are cleared, integerInput1 is set to
        /// "0", and focus goes to textBox1.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            nTextBox1.Text = Class1.maxNumber("Code", "products", PublicVars.fpCode).ToString();
            textBox1.Text = string.Empty;
            textBox2.Text = string.Empty;
            textBox5.Text = string.Empty;
            integerInput1.Text = "0";
            textBox1.Focus();
            radGridView3.Visible = false;
        }

        /// <summary>
        /// Insert here gives a fresh code without the other resets the new button does. Up goes
        /// back to grid1 and Down goes on to textBox1.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert)
                buttonX2.PerformClick();
            if (e.KeyCode == Keys.Up)
                grid1.Focus();
            if (e.KeyCode == Keys.Down)
                textBox1.Focus();
        }

        /// <summary>
        /// Down moves focus into the radGridView2 name list so an existing name can be chosen from
        /// it.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
                nTextBox1.Focus();
            if (e.KeyCode == Keys.Down)
                radGridView2.Focus();
        }

        /// <summary>
        /// Delete or Ctrl+D here runs the same delete as the toolbar button, including its access
        /// checks and confirmation.
        /// </summary>
        private void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.D && e.Control) || e.KeyCode == Keys.Delete) toolStripButton3.PerformClick();
            if (e.KeyCode == Keys.Left)
                nTextBox1.Focus();
        }

    }
}
