/*
 * Handles product deletion and the keyboard and focus behaviour of the products form, as one part
 * of a partial class. The delete handler walks the ticked grid1 rows and checks each product
 * against factorBody, DKBody, TolidFormuleBody, TolidDastoorBody, anbartoanbar and the
 * opening-balance header, all scoped to PublicVars.fpCode. A product that passes is removed along
 * with its side rows and the kol, moeen and tafsili ledger rows whose source is 'products'. Key
 * handlers route shortcuts to toolbar buttons and move focus in a fixed order, while Enter and
 * Leave handlers colour fields and show or hide the radGridView2 and radGridView3 lists. Recursive
 * tree walkers clear ticks, highlight the node matching txtFind, and read groupCode back from that
 * highlighted node.
 */
using DBManagement = Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Resources;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        #region Main Buttons
        /// <summary>
        /// Deletes every ticked product in grid1, one row at a time. Each row is checked against
        /// the tables that use it and skipped with a message if any row refers to it; otherwise the
        /// product, its side tables and its linked ledger accounts are removed. Any exception ends
        /// the whole batch with its message and a refreshed list, and rows deleted before it stay
        /// deleted.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // The right is checked once before anything else, so a user without productsDel
                // gets one refusal and no row is ticked or deleted.
                if (!Public.Class1.HasAccessIUD("productsDel"))
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام عمل حذف نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                // With nothing ticked, the row under the cursor is ticked so that the delete acts
                // on it alone. This makes the confirmation apply to at least one row. An empty
                // list has nothing to delete.
                if (grid1.CurrentCell == null)
                    return;
                if (!Class1.GridHasTik(grid1, "tik1"))
                {
                    // Only tik1 is considered; a row ticked here stays ticked if the user then
                    // answers No.
                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tik1"].Value = true;
                }
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این کالاها را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Rows are visited by index from the top, and grid1_Refresh is called only
                    // after the loop, so indexes stay stable while products are removed from the
                    // database.
                    for (int j = 0; j < grid1.Rows.Count; j++)
                    {
                        if (!Convert.ToBoolean(grid1.Rows[j].Cells["tik1"].Value))
                            continue;
                        // Moving CurrentCell to row j makes every later
                        // grid1.Rows[grid1.CurrentCell.RowIndex] in this pass refer to row j, and
                        // getInfo() runs for that row before its checks.
                        grid1.CurrentCell = grid1["name", j];
                        getInfo();
                        DataTable dt = new DataTable();
                        // Any factorBody line for this product under a header whose factorType is
                        // not 'avaledore' blocks the delete; lines under the 'avaledore' header
                        // are handled separately further down.
                        dt = MainAction.PublicSelect("select productPK from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorHeader.factorType <> 'avaledore' and factorbody.productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and factorbody.fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + " در فاکتورها یا رسید و حواله دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            continue;
                        }
                        // The next four checks follow the same pattern: one matching row in
                        // DKBody, TolidFormuleBody, TolidDastoorBody or anbartoanbar for this
                        // product and fpCode shows a message naming the product and skips to the
                        // next ticked row.
                        dt = MainAction.PublicSelect("select productPK from DKBody where DKBody.productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and DKBody.fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + " در درخواست خرید دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            continue;
                        }
                        dt = MainAction.PublicSelect("select productPK from TolidFormuleBody where TolidFormuleBody.productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and TolidFormuleBody.fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + " در فرمول تولید دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            continue;
                        }
                        dt = MainAction.PublicSelect("select productPK from TolidDastoorBody where TolidDastoorBody.productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and TolidDastoorBody.fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + " در دستور تولید دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            continue;
                        }
                        dt = MainAction.PublicSelect("select productPK from anbartoanbar where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and anbartoanbar.fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + "  در انتقال بین انبارها دارای گردش است و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            continue;
                        }
                        DataTable dtt = new DataTable();
                        // Only the first 'avaledore' header found (Rows[0]) is used. The product
                        // is blocked only when it has a line under that header and some shheader
                        // row of type 41 exists in this fpCode; with a line but no such shheader
                        // row it goes on to be deleted together with that line.
                        dtt = MainAction.PublicSelect("select * from factorHeader where factorType = 'avaledore' and fpCode = " + PublicVars.fpCode);
                        if (dtt.Rows.Count < 1)
                        {

                        }
                        else
                        {
                            DataTable dd = new DataTable();
                            dd = MainAction.PublicSelect("select * from factorBody where headerCode = " + dtt.Rows[0]["pk"] + " and productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            if (dd.Rows.Count < 1)
                            {

                            }
                            else
                            {
                                DataTable dt2 = new DataTable();
                                dt2 = MainAction.PublicSelect("select * from shheader where type = 41 and fpcode = " + PublicVars.fpCode);
                                if (dt2.Rows.Count < 1)
                                {

                                }
                                else
                                {
                                    MessageBox.Show("کاربر گرامی ، کالای " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["name"].Value + "  در سند افتتاحیه استفاده شده و در نتیجه قابل حذف نمی باشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    continue;
                                }
                            }
                        }
                        // The right is checked again for each row; if it fails here, a message is
                        // shown for that row and the loop moves on to the next.
                        if (Public.Class1.HasAccessIUD("productsDel"))
                        {
                            // Reset is called before the fields are set and Insert after all of
                            // them, so the history insert runs once for each product that passed
                            // the checks, before any of its delete statements.
                            DBManagement.MainDB.UsersHistory.Reset();
                            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                            // textBox1 is not set in this method; the description takes whatever
                            // name the form holds after getInfo().
                            MainDB.UsersHistory.UsersHistory_description = "حذف کالا " + textBox1.Text.Trim();
                            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            MainDB.UsersHistory.UsersHistory_source = "products";
                            MainDB.UsersHistory.Insert(PublicVars.publicConString);

                            MainAction.PublicIUD("delete from AvaleDoreQuantityHistory where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("delete from productsMoshabeh where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("delete from visitors where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            long productCode;
                            // productToPriceType is keyed by the product code in nTextBox1, not by
                            // pk; if SimpleText does not parse as a long (for example when it is
                            // empty), that delete is skipped.
                            if (long.TryParse(nTextBox1.SimpleText, out productCode))
                            {
                                MainAction.PublicIUD("delete from productToPriceType where productCode = " + productCode + " and fpCode = " + PublicVars.fpCode);
                            }
                            MainAction.PublicIUD("delete from products where fpCode = " + PublicVars.fpCode + " and pk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                            // These three deletes filter by productPk only, with no fpCode
                            // condition, so matching rows under any fpCode are removed.
                            MainAction.PublicIUD("delete from productsAvvaleDore where productPk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                            MainAction.PublicIUD("delete from ProductFeatures where productPk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);
                            MainAction.PublicIUD("delete from NS where productPk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value);

                            toolStripStatusLabel1.Text = string.Empty;
                            DataTable dtOld = new DataTable();
                            // Only lines under the opening-balance header are deleted here,
                            // because the earlier check already refused products that have
                            // factorBody lines under other headers.
                            dtOld = MainAction.PublicSelect("select * from factorHeader where factorType = 'avaledore' and fpCode = " + PublicVars.fpCode);
                            if (dtOld.Rows.Count < 1)
                            {

                            }
                            else
                            {
                                MainAction.PublicIUD("delete from factorBody where productPK = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode + " and headercode = " + dtOld.Rows[0]["pk"]);
                            }
                            MainAction.PublicIUD("delete from kol where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            // For each ledger level, the child pks are read before the parent rows
                            // are deleted, because after that delete the sourcepk lookup would
                            // find nothing and the related rows would stay behind. The chain is
                            // moeen to Tafsili1Related, tafsili1 to Tafsili2Related, tafsili2 to
                            // Tafsili3Related and tafsili3 to Tafsili4Related; kol and tafsili4
                            // have no related table deleted.
                            DataTable dtrel1 = MainAction.PublicSelect("select pk from moeen where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            if (dtrel1.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtrel1.Rows.Count; i++)
                                {
                                    MainAction.PublicIUD("delete from Tafsili1Related where moeenPK = " + dtrel1.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                }
                            }
                            MainAction.PublicIUD("delete from moeen where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            dtrel1 = MainAction.PublicSelect("select pk from tafsili1 where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            if (dtrel1.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtrel1.Rows.Count; i++)
                                {
                                    MainAction.PublicIUD("delete from Tafsili2Related where tafsili1PK = " + dtrel1.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                }
                            }
                            MainAction.PublicIUD("delete from tafsili1 where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            dtrel1 = MainAction.PublicSelect("select pk from tafsili2 where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            if (dtrel1.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtrel1.Rows.Count; i++)
                                {
                                    MainAction.PublicIUD("delete from Tafsili3Related where tafsili2PK = " + dtrel1.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                }
                            }
                            MainAction.PublicIUD("delete from tafsili2 where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            dtrel1 = MainAction.PublicSelect("select pk from tafsili3 where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            if (dtrel1.Rows.Count > 0)
                            {
                                for (int i = 0; i < dtrel1.Rows.Count; i++)
                                {
                                    MainAction.PublicIUD("delete from Tafsili4Related where tafsili3PK = " + dtrel1.Rows[i]["pk"] + " and fpCode = " + PublicVars.fpCode);
                                }
                            }
                            MainAction.PublicIUD("delete from tafsili3 where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);
                            MainAction.PublicIUD("delete from tafsili4 where source = 'products' and sourcepk = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value + " and fpCode = " + PublicVars.fpCode);

                            // grid8 and label11 are emptied after each successful delete.
                            grid8.Rows.Clear();
                            label11.Text = string.Empty;
                            // selectedPK is set from a neighbouring row: the next row when the
                            // deleted row is the first, otherwise the previous one, so deleting
                            // row 5 takes row 4's pk. When grid1 has three rows or fewer,
                            // selectedPK keeps its old value.
                            if (grid1.Rows.Count > 3)
                            {
                                if (grid1.CurrentCell.RowIndex == 0)
                                {
                                    selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex + 1].Cells["pk"].Value);
                                }
                                else
                                {
                                    selectedPK = Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex - 1].Cells["pk"].Value);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }

                    // The refresh and the success message come once per batch, after the loop,
                    // even if every ticked row was skipped by a check.
                    grid1_Refresh(String.Empty);
                    Class1.SuccessMessage();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // On an exception the grid is still refreshed to match what was already deleted,
                // and no success message is shown.
                grid1_Refresh(String.Empty);
            }
        }
        #endregion
        #region treeView & Grid3
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node's Tag holds the group code, and a null Tag converts to 0. afterSelect is
            // set only after grid3 has been refilled for that code.
            groupCode = Convert.ToInt64(treeView1.SelectedNode.Tag);
            RadGrid3_Refresh(groupCode);
            afterSelect = true;
        }
        #endregion
        #region Coding
        private void Products_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key goes first to the main form's global hot-key handler, and only then are
            // this form's own shortcuts checked.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes one layer at a time: an open radGridView1 first, then
                // radGridView2, and only when neither is visible does it close the form.
                if (radGridView1.Visible)
                {
                    radGridView1.Visible = false;
                }
                else if (radGridView2.Visible)
                {
                    radGridView2.Visible = false;
                }
                else
                    Close();
            }
            if (e.KeyCode == Keys.Insert)
                toolStripButton1.PerformClick();
            // Up on the first row of radGridView2 returns focus to textBox1, the reverse of Down
            // in textBox1_KeyDown.
            if (e.KeyCode == Keys.Up)
            {
                if (radGridView2.Focused)
                {
                    if (radGridView2.CurrentCell.RowIndex == 0)
                        textBox1.Focus();
                }
            }
            if (e.KeyCode == Keys.F2)
                toolStripButton2.PerformClick();
            // Ctrl+D presses the delete button, so it goes through the same access check and
            // confirmation as a click.
            if (e.KeyCode == Keys.D && e.Control)
            {
                toolStripButton3.PerformClick();
            }

            // Ctrl+Shift+S runs alvatia.
            if ((e.KeyCode == Keys.S) && e.Shift && e.Control)
                alvatia();
        }
        /// <summary>
        /// nTextBox1, textBox1 and comboBox2 turn yellow on Enter and white on Leave, which marks
        /// the field that has focus.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.Yellow;
        }
        private void RadGrid2_Select()
        {
            // Copies the chosen row's name into textBox1, hides the list and returns focus to the
            // box so typing can go on.
            textBox1.Text = radGridView2.Rows[radGridView2.CurrentCell.RowIndex].Cells["name"].Value.ToString();
            radGridView2.Visible = false;
            textBox1.Focus();
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = System.Drawing.Color.Yellow;
            radGridView3.Visible = false;
            DataTable dt = new DataTable();
            // The showTekrariList setting is read every time textBox1 gains focus. When it is 1,
            // radGridView2 is placed directly under textBox1 with the same left edge and width and
            // a height of 200 pixels. With no settings row for this fpCode, the list's visibility
            // is left as it was.
            dt = MainAction.PublicSelect("select showTekrariList from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {

            }
            else
            {
                if (Convert.ToInt16(dt.Rows[0]["showTekrariList"]) == 1)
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
            comboBox2.BackColor = Color.Yellow;
            // Entering comboBox2 also hides radGridView3, as entering textBox1 does.
            radGridView3.Visible = false;
        }

        private void comboBox2_Leave(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.White;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = System.Drawing.Color.White;
            toolStripStatusLabel1.Text = string.Empty;
            // The duplicate-name check runs only outside edit mode, so editing a product gives no
            // warning about its own name.
            if (status != "edit")
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select tekrariProduct from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                {

                }
                else
                {
                    // tekrariProduct is compared as the string "1", while showTekrariList in
                    // textBox1_Enter is converted to a number first.
                    if (dt.Rows[0]["tekrariProduct"].ToString() == "1")
                    {
                        DataTable dt1 = new DataTable();
                        // Single quotes are doubled, so a name such as a'b becomes 'a''b' in the
                        // query. The match uses the trimmed text, and a hit only sets a status-bar
                        // message.
                        dt1 = MainAction.PublicSelect("select name from products where name  = '" + textBox1.Text.Trim().Replace("'", "''") + "' and fpCode = " + PublicVars.fpCode);
                        if (dt1.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            toolStripStatusLabel1.Text = "این کالا قبلا ثبت شده است";
                        }
                    }
                }
            }
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.White;
        }

        private void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves along the entry order: nTextBox1 to nTextBox14, textBox1 to comboBox2
            // and comboBox2 to textBox2. In comboBox1, Enter presses toolStripButton2, just as F2
            // does.
            if (e.KeyChar == '\r')
            {
                nTextBox14.Focus();
            }
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // The pop-up list is hidden before focus moves on, so it does not stay open over
                // the next field.
                radGridView2.Visible = false;
                comboBox2.Focus();
            }
        }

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
            // Enter in the tree moves focus to grid3, which treeView1_AfterSelect fills for the
            // selected group.
            if (e.KeyChar == '\r')
            {
                grid3.Focus();
            }
        }

        /// <summary>
        /// Walks every root node and, through PrintRecursive5, every descendant, so that no node is
        /// left ticked.
        /// </summary>
        private void tvCheckBoxesClear(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
            {
                PrintRecursive5(n);
            }
        }

        /// <summary>
        /// Checked is set only on nodes that are ticked, and children are visited whether or not
        /// their parent was ticked.
        /// </summary>
        private void PrintRecursive5(TreeNode treeNode)
        {
            if (treeNode.Checked)
            {
                treeNode.Checked = false;
            }
            else
            {
            }

            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive5(tn);
            }
        }

        /// <summary>
        /// CallRecursive highlights the node whose Tag matches txtFind, and CallRecursive1 reads
        /// groupCode back from the highlighted node, so groupCode reflects the txtFind match only
        /// after CallRecursive has run.
        /// </summary>
        private void CallRecursive(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
            {
                PrintRecursive(n);
            }
        }
        private void CallRecursive1(TreeView treeView)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
            {
                PrintRecursive1(n);
            }
        }

        private void PrintRecursive(TreeNode treeNode)
        {
            // Each visited node has its colour reset and the tree selection cleared. The node
            // whose Tag string equals txtFind is coloured yellow and made treeView1's selected
            // node. Tag must not be null here, because ToString is called on it.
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

        private void PrintRecursive1(TreeNode treeNode)
        {
            // Nodes are visited parent first, then children in order. If more than one node is
            // yellow, groupCode ends with the last one visited; if none is yellow, it keeps its
            // previous value.
            if (treeNode.BackColor == System.Drawing.Color.Yellow)
            {
                groupCode = Convert.ToInt64(treeNode.Tag);
            }
            else
            {
                treeNode.BackColor = Color.Empty;
            }
            foreach (TreeNode tn in treeNode.Nodes)
            {
                PrintRecursive1(tn);
            }
        }
        private void buttonX2_Click(object sender, EventArgs e)
        {
            // Prepares the form for a new product: nTextBox1 gets the value Class1.maxNumber
            // returns for column Code of products in this fpCode, the text fields are emptied and
            // both numeric inputs are set to 0.
            nTextBox1.Text = Class1.maxNumber("Code", "products", PublicVars.fpCode).ToString();
            textBox1.Text = string.Empty;
            textBox2.Text = string.Empty;
            textBox5.Text = string.Empty;
            integerInput1.Text = "0";
            nTextBox4.Text = "0";
            textBox1.Focus();
            radGridView3.Visible = false;
        }

        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Insert in nTextBox1 starts a new entry through buttonX2, while Up and Down move
            // focus to grid1 and textBox1.
            if (e.KeyCode == Keys.Insert)
            {
                buttonX2.PerformClick();
            }
            if (e.KeyCode == Keys.Up)
            {
                grid1.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                textBox1.Focus();
            }
        }
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                nTextBox1.Focus();
            }
            // Down moves focus into radGridView2, and pressing Up on its top row sends focus back
            // to textBox1 through Products_KeyDown.
            if (e.KeyCode == Keys.Down)
            {
                radGridView2.Focus();
            }
        }

        private void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            // Both Ctrl+D and Delete in comboBox3 trigger the product delete, and Left returns
            // focus to nTextBox1.
            if ((e.KeyCode == Keys.D) && e.Control)
            {
                toolStripButton3.PerformClick();
            }
            if (e.KeyCode == Keys.Delete)
            {
                toolStripButton3.PerformClick();
            }
            if (e.KeyCode == Keys.Left)
            {
                nTextBox1.Focus();
            }
        }
        #endregion
    }
}
