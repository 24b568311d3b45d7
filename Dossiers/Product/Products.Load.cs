/*
 * Loads and resets the product-definition form: every list is filled from MainAction.PublicSelect
 * queries filtered by the current PublicVars.fpCode. Products_Load is the entry point. It checks
 * access, picks the product-list font, fills the currency, type, feature, unit-scale, brand and
 * depot lists, the product grid and the group tree, and sets which tabs and checkboxes are
 * visible. Several combos keep a parallel array (combo2PK, combo3PK, combo6PK) whose slot i holds
 * the pk of combo item i, so a selected index maps directly to a database key.
 * toolStripButton1_Click clears the entry controls for a new record and sets the shared status
 * field to "new"; toolStripButton2_Click sets it to "edit".
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using static System.String;

namespace Dossiers.Product
{
    public partial class Products : Form
    {

        /// <summary>
        /// Fills grid1 from the query, or from the default list of type 1 and type 3 products when
        /// the query is empty. It then reselects the row of selectedPK and writes the row count
        /// into the name column header.
        /// </summary>
        private void grid1_Refresh(string query)
        {
            if (query == Empty)
                query = "select pk,code,name,serialNo as serial,barcode,type from Products where (type = 1 or type = 3) and fpCode = " +
                        PublicVars.fpCode + " order by name";
            // Rows are cleared and then added in one batch sized to the result, so grid row j
            // always matches data row j.
            grid1.Rows.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect(query);
            if (dt.Rows.Count >= 1)
            {
                grid1.Rows.Add(dt.Rows.Count);
                var j = 0;
                foreach (DataRow i in dt.Rows)
                {
                    grid1["pk", j].Value = dt.Rows[j]["pk"];
                    // A null code would make Convert.ToInt64 throw here, which ends the refresh
                    // partway through.
                    grid1["code", j].Value = Convert.ToInt64(dt.Rows[j]["code"]);
                    grid1["name", j].Value = dt.Rows[j]["name"];
                    grid1["serial", j].Value = dt.Rows[j]["serial"];
                    grid1["barcode", j].Value = dt.Rows[j]["barcode"];
                    grid1["type", j].Value = dt.Rows[j]["type"];
                    // Type 1 rows get a white background and type 3 rows light pink; any other
                    // type keeps the grid's default style.
                    if (grid1["type", j].Value != null)
                    {
                        if (grid1["type", j].Value.ToString() == "1")
                        {
                            grid1.Rows[j].DefaultCellStyle.BackColor = Color.White;
                        }
                        if (grid1["type", j].Value.ToString() == "3")
                        {
                            grid1.Rows[j].DefaultCellStyle.BackColor = Color.LightPink;
                        }
                    }
                    j++;
                }
                // The loop does not stop at the first match, so if several rows share selectedPK,
                // the last one becomes the current cell. A selectedPK of 0 means nothing is
                // reselected.
                if (selectedPK != 0)
                {
                    for (var i = 0; i < grid1.Rows.Count; i++)
                    {
                        if (Convert.ToInt64(grid1.Rows[i].Cells["pk"].Value) == selectedPK)
                        {
                            grid1.CurrentCell = grid1["name", i];
                        }
                    }
                }
            }
            dt.Dispose();
            // The header shows the count, e.g. 42 rows gives "نام کالا (42)". It is set even when
            // the query returns no rows.
            grid1.Columns["name"].HeaderText = "نام کالا (" + grid1.Rows.Count + ")";
        }

        /// <summary>
        /// Applies the same type-based coloring as grid1_Refresh to a single row. Unlike that
        /// method it does not check for a null type, so a row with no type value throws here.
        /// </summary>
        private void SetRowColor(int rowIndex)
        {
            if (grid1["type", rowIndex].Value.ToString() == "1")
            {
                grid1.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
            }
            if (grid1["type", rowIndex].Value.ToString() == "3")
            {
                grid1.Rows[rowIndex].DefaultCellStyle.BackColor = Color.LightPink;
            }
        }

        /// <summary>
        /// Adds each depot to comboBox4 as "code name", with the pk as a string in Tag. The list is
        /// not cleared first, so each call appends to it.
        /// </summary>
        private void combo4Refresh()
        {
            var dt = new DataTable();
            dt = MainAction.PublicSelect("select pk,code,name from depo where fpCode = " + PublicVars.fpCode + " order by name");
            // With no depot defined, the user is sent to the depot dialog and the method calls
            // itself again. It keeps prompting until at least one depot exists, so the combo is
            // never filled empty.
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show(
                    "کاربر گرامی ، هنوز هیچ انباری تعریف نشده است ، لطفا حداقل یک انبار تعریف کنید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                var dossiers = new global::Dossiers.Depo.Depo();
                dossiers.ShowDialog();
                combo4Refresh();
            }
            else
                for (var j = 0; j < dt.Rows.Count; j++)
                {
                    var rdli4 = new Telerik.WinControls.UI.RadListDataItem();
                    rdli4.Value = dt.Rows[j]["code"] + " " + dt.Rows[j]["name"];
                    rdli4.Text = dt.Rows[j]["code"] + " " + dt.Rows[j]["name"];
                    rdli4.Tag = dt.Rows[j]["pk"].ToString();
                    var font = new Font("tahoma", 12);
                    rdli4.Font = font;
                    comboBox4.Items.Add(rdli4);
                }
        }

        /// <summary>
        /// Builds one comboBox2 entry per unit-scale row, in the form "big(bigScale) -
        /// little(littleScale) - third(thirdScale)". It stores the scale pk at the same index in
        /// combo2PK.
        /// </summary>
        private void combo2Refresh()
        {
            var dt = new DataTable();
            dt = MainAction.PublicSelect("select * from ProductsScale where fpCode = " + PublicVars.fpCode +
                                         " order by bigUnit");
            combo2PK = new long[dt.Rows.Count];
            for (var j = 0; j < dt.Rows.Count; j++)
            {
                // Each scale row needs three extra lookups, one per unit. Every bigUnit,
                // littleUnit and thirdUnit pk must exist in ProductsUnits, or Rows[0] below
                // throws.
                var dt2 = new DataTable();
                dt2 =
                    MainAction.PublicSelect(
                        "select * from ProductsUnits where fpCode = " + PublicVars.fpCode + " and pk = " +
                        dt.Rows[j]["bigUnit"]);
                var dt3 = new DataTable();
                dt3 =
                    MainAction.PublicSelect(
                        "select * from ProductsUnits where fpCode = " + PublicVars.fpCode + " and pk = " +
                        dt.Rows[j]["littleUnit"]);
                var dt4 = new DataTable();
                dt4 =
                    MainAction.PublicSelect(
                        "select * from ProductsUnits where fpCode = " + PublicVars.fpCode + " and pk = " +
                        dt.Rows[j]["thirdUnit"]);
                // Items are only appended here and comboBox2 is not cleared, while combo2PK is
                // rebuilt from scratch. The indexes only line up when the combo starts empty.
                comboBox2.Items.Add(dt2.Rows[0]["name"] + "(" + dt.Rows[j]["bigScale"] + ") - " +
                                    dt3.Rows[0]["name"] + "(" + dt.Rows[j]["littleScale"] + ") - " +
                                    dt4.Rows[0]["name"] + "(" + dt.Rows[j]["thirdScale"] + ")");
                combo2PK[j] = Convert.ToInt64(dt.Rows[j]["pk"]);
            }
        }

        /// <summary>
        /// The query must return name and pk columns. Combo and array are rebuilt together, so
        /// comboBox3 index 2 maps to combo3PK[2].
        /// </summary>
        private void combo3Refresh(string query)
        {
            comboBox3.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect(query);
            combo3PK = new long[dt.Rows.Count];
            for (var i = 0; i < dt.Rows.Count; i++)
            {
                comboBox3.Items.Add(dt.Rows[i]["name"]);
                combo3PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }

        /// <summary>
        /// Same contract as combo3Refresh, but it fills comboBox6 and combo6PK.
        /// </summary>
        private void combo6Refresh(string query)
        {
            comboBox6.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect(query);
            combo6PK = new long[dt.Rows.Count];
            for (var i = 0; i < dt.Rows.Count; i++)
            {
                comboBox6.Items.Add(dt.Rows[i]["name"]);
                combo6PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }

        /// <summary>
        /// Lists the names of the products in group g, then places the grid directly right of
        /// treeView1. Its vertical position stays the same and its width is fixed at 125.
        /// </summary>
        private void RadGrid3_Refresh(long g)
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select Name from products where fpCode = " + PublicVars.fpCode + " and  [group] = " + g);
            radGridView3.DataSource = dt;
            radGridView3.Location = new Point(Convert.ToInt16(treeView1.Location.X) + Convert.ToInt16(treeView1.Width),
                radGridView3.Location.Y);
            radGridView3.Width = 125;
        }

        /// <summary>
        /// Loads the currency rows once and adds them to both radDropDownList1 and
        /// radDropDownList3. Each list gets its own item objects, with Tag holding the currency pk.
        /// Neither list is cleared first.
        /// </summary>
        private void Rad1_Refresh()
        {
            var dt = new DataTable();
            dt =
                MainAction.PublicSelect("select * from arz where fpCode = " + PublicVars.fpCode +
                                        " order by name  ");
            if (dt.Rows.Count > 0)
                for (var i = 0; i < dt.Rows.Count; i++)
                {
                    var li = new Telerik.WinControls.UI.RadListDataItem();
                    li.Tag = dt.Rows[i]["pk"];
                    li.Text = dt.Rows[i]["name"].ToString();
                    var p = new Font("tahoma", 12, FontStyle.Regular);
                    li.Font = p;
                    radDropDownList1.Items.Add(li);
                }
            if (dt.Rows.Count > 0)
                for (var i = 0; i < dt.Rows.Count; i++)
                {
                    var li = new Telerik.WinControls.UI.RadListDataItem();
                    li.Tag = dt.Rows[i]["pk"];
                    li.Text = dt.Rows[i]["name"].ToString();
                    var p = new Font("tahoma", 12, FontStyle.Regular);
                    li.Font = p;
                    radDropDownList3.Items.Add(li);
                }
        }

        /// <summary>
        /// Rebuilds radDropDownList2 with a "no selection" entry at index 0 whose Tag is "0".
        /// Products_Load later selects index 0, so the list starts on that placeholder.
        /// </summary>
        private void Rad2_Refresh()
        {
            // Any exception while clearing is swallowed, so the rebuild always continues.
            try
            {
                radDropDownList2.Items.Clear();
            }
            catch
            {
            }
            var li = new Telerik.WinControls.UI.RadListDataItem();
            li.Tag = "0";
            li.Text = "بدون انتخاب";
            li.Value = "بدون انتخاب";
            var p = new Font("tahoma", 12, FontStyle.Regular);
            li.Font = p;
            radDropDownList2.Items.Add(li);
            var dt = new DataTable();
            dt =
                MainAction.PublicSelect("select * from MFProductsType where fpCode = " + PublicVars.fpCode +
                                        " order by name  ");
            if (dt.Rows.Count > 0)
                for (var i = 0; i < dt.Rows.Count; i++)
                {
                    var li2 = new Telerik.WinControls.UI.RadListDataItem();
                    // Unlike the currency lists, Tag holds the type's code rather than its pk.
                    li2.Tag = dt.Rows[i]["code"];
                    li2.Text = dt.Rows[i]["name"].ToString();
                    li2.Value = dt.Rows[i]["name"].ToString();
                    var p2 = new Font("tahoma", 12, FontStyle.Regular);
                    li2.Font = p2;
                    radDropDownList2.Items.Add(li2);
                }
        }

        /// <summary>
        /// When text is dropped into textBox1 and the character before the caret is not a space, a
        /// space is pasted at the caret. For example, dropping at the end of "abc" gives "abc ".
        /// </summary>
        private void textBox1_DragDrop(object sender, EventArgs e)
        {
            if (textBox1.SelectionStart > 0 &&
                textBox1.Text.Substring(textBox1.SelectionStart - 1, 1) != " ")
            {
                textBox1.Select(textBox1.SelectionStart, 0);
                // The space is inserted through the clipboard, so whatever the clipboard held
                // before is replaced.
                Clipboard.SetText(" ");
                textBox1.Paste();
            }
        }

        /// <summary>
        /// Fills grid7 with every feature and its header, ordered by header name and then feature
        /// name. The header pk goes into the group7 cell Tag, and the feature pk into both pk7 and
        /// the feature7 Tag.
        /// </summary>
        private void Grid7_Refresh()
        {
            grid7.Rows.Clear();
            var dt = new DataTable();
            dt =
                MainAction.PublicSelect(
                    "select Features.name,featuresHeader.name as headerNAme,featuresHeader.pk as headerPK,features.pk as pk from Features inner join featuresHeader on featuresHeader.pk = Features.headerPK where Features.fpCode = " +
                    PublicVars.fpCode + " order by headerName,Features.name");
            if (dt.Rows.Count >= 1)
            {
                grid7.Rows.Add(dt.Rows.Count);
                for (var j = 0; j < dt.Rows.Count; j++)
                {
                    grid7["pk7", j].Value = dt.Rows[j]["PK"];
                    grid7["group7", j].Tag = dt.Rows[j]["headerPK"];
                    grid7["group7", j].Value = dt.Rows[j]["headerName"];
                    grid7["feature7", j].Tag = dt.Rows[j]["PK"];
                    grid7["feature7", j].Value = dt.Rows[j]["Name"];
                }
            }
            dt.Dispose();
        }

        /// <summary>
        /// Form Load handler. Any exception shows its message and skips all remaining setup steps
        /// after the failing one.
        /// </summary>
        private void Products_Load(object sender, EventArgs e)
        {
            try
            {
                // Subscribed here rather than in the designer, so it is attached once per form
                // load.
                textBox1.DragDrop += textBox1_DragDrop;
                Text = Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;
                // Close is requested here, and the rest of this handler is skipped so no list is
                // loaded.
                if (!Class1.HasAccess("Products"))
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    Close();
                    return;
                }
                brand31.StartGetInfo();
                // The font name is read first. Only "tahoma" (regular) and "b traffic" (bold)
                // change grid1's font; any other value leaves the designer font.
                PublicVars.GetProductsListFont();
                if (PublicVars.productsListFont == "tahoma")
                {
                    PublicVars.setProductsListFont("tahoma");
                    var font = new Font("tahoma", 10, FontStyle.Regular);
                    grid1.Font = font;
                }
                if (PublicVars.productsListFont == "b traffic")
                {
                    PublicVars.setProductsListFont("b traffic");
                    var font = new Font("b traffic", 10, FontStyle.Bold);
                    grid1.Font = font;
                }
                Rad1_Refresh();
                Rad2_Refresh();
                // The currency list is only selected when it has items, since setting index 0 on
                // an empty list would throw.
                if (radDropDownList1.Items.Count > 0)
                {
                    radDropDownList1.SelectedIndex = 0;
                }
                Grid7_Refresh();
                publicCode1.source = "products";
                // Defines the columns of the opening-stock history table. A second Load on the
                // same form instance would fail because the columns already exist.
                avaleDoreHistory.Columns.Add("productPK", typeof(long));
                avaleDoreHistory.Columns.Add("depoPK", typeof(long));
                avaleDoreHistory.Columns.Add("userPK", typeof(long));
                avaleDoreHistory.Columns.Add("quantity", typeof(string));
                avaleDoreHistory.Columns.Add("price", typeof(long));
                avaleDoreHistory.Columns.Add("date", typeof(string));
                avaleDoreHistory.Columns.Add("description", typeof(string));
                avaleDoreHistory.Columns.Add("arzPK", typeof(long));
                avaleDoreHistory.Columns.Add("arzPrice", typeof(double));
                avaleDoreHistory.Columns.Add("uniqPriceArzi", typeof(double));
                // tabItem11 becomes visible for users who have lock level 19 and for all users
                // without a lock. Otherwise it keeps its designer visibility.
                if (Class1.DetermineLockLevel(19))
                    //******آیا به آیتم تنظیمات قیمت محصولات دسترسی دارد
                {
                    tabItem11.Visible = true;
                }
                if (!PublicVars.hasLock) //*******اگر کاربر قفل دار نباشد
                {
                    tabItem11.Visible = true;
                }
                // checkBox1 is shown to all users without a lock. Users with a lock see it only
                // when their lock level is "5".
                if (PublicVars.hasLock)
                    //*******اگر کاربر قفل دار باشد فقط سطح قفل 5 دسترسی دارد
                {
                    if (PublicVars.lockLevel == "5")
                    {
                        checkBox1.Visible = true;
                    }
                    else
                    {
                        checkBox1.Visible = false;
                    }
                }
                else
                {
                    checkBox1.Visible = true;
                }
                searchMode = "1";
                // The combos are filled and then set to their first item only when non-empty.
                // comboBox4 cannot be empty after combo4Refresh returns, because that method loops
                // until a depot exists.
                combo2Refresh();
                if (comboBox2.Items.Count > 0)
                {
                    comboBox2.SelectedIndex = 0;
                }
                combo3Refresh("select * from brand where fpCode = " + PublicVars.fpCode + " order by name");
                if (comboBox3.Items.Count > 0)
                {
                    comboBox3.SelectedIndex = 0;
                }
                combo6Refresh("select * from brand2 where fpCode = " + PublicVars.fpCode + " order by name");
                if (comboBox6.Items.Count > 0)
                {
                    comboBox6.SelectedIndex = 0;
                }
                combo4Refresh();
                if (comboBox4.Items.Count > 0)
                {
                    comboBox4.SelectedIndex = 0;
                }
                grid1_Refresh("");
                // tv_Refresh collapses the tree at its end, so this ExpandAll must come after it
                // for the tree to open expanded.
                tv_Refresh();
                treeView1.ExpandAll();
                if (radDropDownList2.Items.Count > 0)
                {
                    radDropDownList2.SelectedIndex = 0;
                }
                var man = new MainAction();

                // نمایش فروش در محصول
                if (PublicVars.showForooshInProducts)
                {
                    tabControl2.Tabs["tabItem3"].Visible = true;
                }
                else
                {
                    tabControl2.Tabs["tabItem3"].Visible = false;
                }

                Class1.SetLanguageToPersian();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds treeView1 from the type 1 product groups. A group with parent 0 becomes a root,
        /// and any other group is attached under the node whose Tag equals its parent pk.
        /// </summary>
        public void tv_Refresh()
        {
            try
            {
                var pk = new System.Collections.ArrayList();
                var parent = new System.Collections.ArrayList();
                var name = new System.Collections.ArrayList();
                treeView1.Nodes.Clear();
                var dt = new DataTable();
                // The same rows are loaded four times, in four different orders, and concatenated.
                // Find can only attach a node whose parent is already in the tree, so later passes
                // place nodes that were missed earlier. Example: root 5 (parent 0), group 3
                // (parent 5), group 2 (parent 3). Ordered by parent, the sequence 5, 2, 3 drops 2
                // because 3 is not yet in the tree. Ordered by pk desc, the sequence 5, 3, 2 then
                // places 2. Duplicates are skipped by the Tag checks.
                dt =
                    MainAction.PublicSelect(
                        "select distinct pk,parent,name from productGroupLevel where type = 1 and fpCode = " +
                        PublicVars.fpCode + " order by parent  ");
                var dt1 = new DataTable();
                dt1 =
                    MainAction.PublicSelect(
                        "select distinct pk,parent,name from productGroupLevel where type = 1 and fpCode = " +
                        PublicVars.fpCode + " order by pk desc");
                var dt2 = new DataTable();
                dt2 =
                    MainAction.PublicSelect(
                        "select distinct pk,parent,name from productGroupLevel where type = 1 and fpCode = " +
                        PublicVars.fpCode + " order by pk");
                var dt3 = new DataTable();
                dt3 =
                    MainAction.PublicSelect(
                        "select distinct pk,parent,name from productGroupLevel where type = 1 and fpCode = " +
                        PublicVars.fpCode + " order by parent desc");
                var j = 0;
                for (; j < dt.Rows.Count; j++)
                {
                    pk.Add(dt.Rows[j]["pk"]);
                    parent.Add(dt.Rows[j]["parent"]);
                    name.Add(dt.Rows[j]["name"]);
                }
                j = 0;
                for (; j < dt1.Rows.Count; j++)
                {
                    pk.Add(dt1.Rows[j]["pk"]);
                    parent.Add(dt1.Rows[j]["parent"]);
                    name.Add(dt1.Rows[j]["name"]);
                }
                j = 0;
                for (; j < dt2.Rows.Count; j++)
                {
                    pk.Add(dt2.Rows[j]["pk"]);
                    parent.Add(dt2.Rows[j]["parent"]);
                    name.Add(dt2.Rows[j]["name"]);
                }
                j = 0;
                for (; j < dt3.Rows.Count; j++)
                {
                    pk.Add(dt3.Rows[j]["pk"]);
                    parent.Add(dt3.Rows[j]["parent"]);
                    name.Add(dt3.Rows[j]["name"]);
                }
                // The three lists are copied into string columns, so each Tag is the pk as a
                // string, and the parent is parsed back to a number below.
                var dt5 = new DataTable();
                dt5.Columns.Add("c1");
                dt5.Columns.Add("c2");
                dt5.Columns.Add("c3");
                var dr = dt5.NewRow();
                for (var i = 0; i < name.Count; i++)
                {
                    dr = dt5.NewRow();
                    dr[0] = pk[i].ToString();
                    dr[1] = name[i].ToString();
                    dr[2] = parent[i].ToString();
                    dt5.Rows.Add(dr);
                }
                try
                {
                    foreach (DataRow dr1 in dt5.Rows)
                    {
                        var tr = new TreeNode(dr1[1].ToString());
                        tr.Tag = dr1[0];
                        // An empty or non-numeric parent makes Convert.ToInt64 throw. The inner
                        // catch then shows the message and stops adding any further nodes.
                        var aa = Convert.ToInt64(dr1[2].ToString().Trim());
                        if (aa != 0)
                        {
                            foreach (TreeNode tr1 in treeView1.Nodes)
                            {
                                Find(tr1, tr, aa.ToString());
                            }
                        }
                        else
                        {
                            // A root is added only when no existing root has the same Tag, which
                            // keeps the repeated passes from duplicating roots.
                            var f = true;
                            foreach (TreeNode tr2 in treeView1.Nodes)
                            {
                                if (tr2.Tag.ToString() == tr.Tag.ToString())
                                {
                                    f = false;
                                }
                            }
                            if (f)
                            {
                                treeView1.Nodes.Add(tr);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
                // Sort orders nodes by text at every level. The outer catch then swallows any
                // other failure silently.
                treeView1.Sort();
                treeView1.CollapseAll();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Searches depth-first from parentNode for the node whose Tag equals parentId. It adds
        /// childnode there unless a child with the same Tag already exists. The search does not
        /// descend into the matching node's own children.
        /// </summary>
        private void Find(TreeNode parentNode, TreeNode childnode, string parentId)
        {
            if (parentNode.Tag.ToString() == parentId)
            {
                var b = true;
                foreach (TreeNode node in parentNode.Nodes)
                {
                    if (node.Tag.ToString() == childnode.Tag.ToString())
                    {
                        b = false;
                    }
                }
                if (b)
                {
                    parentNode.Nodes.Add(childnode);
                }
            }
            else
            {
                foreach (TreeNode node11 in parentNode.Nodes)
                {
                    Find(node11, childnode, parentId);
                }
            }
            return;
        }

        /// <summary>
        /// Same depth-first search as Find, but without the duplicate check, so a node with an
        /// existing Tag is added again.
        /// </summary>
        private void Find2(TreeNode parentNode, TreeNode childnode, string parentId)
        {
            if (parentNode.Tag.ToString() == parentId)
            {
                parentNode.Nodes.Add(childnode);
            }
            else
            {
                foreach (TreeNode node1 in parentNode.Nodes)
                {
                    Find2(node1, childnode, parentId);
                }
            }
        }

        /// <summary>
        /// Zeroes both the Value and the Tag of the price, discount price and discount percent
        /// cells in every grid2 row, keeping the rows themselves.
        /// </summary>
        private void ClearGrid2()
        {
            for (var i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["price2", i].Value = "0";
                grid2["price2", i].Tag = "0";
                grid2["takhfifprice2", i].Value = "0";
                grid2["takhfifprice2", i].Tag = "0";
                grid2["takhfifPercent2", i].Value = "0";
                grid2["takhfifPercent2", i].Tag = "0";
            }
        }

        /// <summary>
        /// Resets the form for entering a new product and sets status to "new".
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            avaleDoreHistory.Rows.Clear();
            status = "new";
            nTextBox2.Text = "0";
            brand31.ClearItems();
            var dt = new DataTable();
            // The duplicate-list setting is read for the current fpCode. When there is no settings
            // row nothing happens. When the value is 1, radGridView1 is laid exactly over grid1
            // and shown.
            dt = MainAction.PublicSelect("select showTekrariList from settingkharidForoosh where fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
            }
            else
            {
                if (Convert.ToInt16(dt.Rows[0]["showTekrariList"]) == 1)
                {
                    radGridView1.Top = grid1.Top;
                    radGridView1.Left = grid1.Left;
                    radGridView1.Height = grid1.Size.Height;
                    radGridView1.Width = grid1.Size.Width;
                    radGridView1.Visible = true;
                }
            }
            //vared kardane echanheye ghabli ba 0            
            for (var i = 0; i < grid3.Rows.Count; i++)
            {
                grid3.Rows[i].Cells["quantity"].Value = "0";
                grid3.Rows[i].Cells["price"].Value = "0";
                grid3.Rows[i].Cells["uniqPrice"].Value = "0";
                grid3.Rows[i].Cells["uniqpriceArzi"].Value = "0";
                grid3.Rows[i].Cells["arzprice"].Value = "0";
                grid3.Rows[i].Cells["quantity"].Tag = "0";
                grid3.Rows[i].Cells["price"].Tag = "0";
                grid3.Rows[i].Cells["uniqPrice"].Tag = "0";
                grid3.Rows[i].Cells["uniqpriceArzi"].Tag = "0";
                grid3.Rows[i].Cells["arzprice"].Tag = "0";
                grid3.Rows[i].Cells["arz"].Tag = "0";
                grid3.Rows[i].Cells["arz"].Value = Empty;
            }
            if (grid3.Rows.Count > 0)
            {
                // Selecting the first quantity cell is tried twice. Only a failure of the second
                // attempt is shown to the user.
                try
                {
                    try
                    {
                        grid3.GridNavigator.Select(grid3.Rows[0],
                            (Telerik.WinControls.UI.GridViewColumn) grid3.Columns["quantity"]);
                    }
                    catch
                    {
                        grid3.GridNavigator.Select(grid3.Rows[0],
                            (Telerik.WinControls.UI.GridViewColumn) grid3.Columns["quantity"]);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // The current cell moves to the first quantity cell before the grid4 quantities are
            // set to "0".
            if (grid4.Rows.Count > 0)
            {
                grid4.CurrentCell = grid4["quantity1", 0];
            }
            for (var i = 0; i < grid4.Rows.Count; i++)
            {
                grid4["quantity1", i].Value = "0";
                grid4["quantity1", i].Tag = "0";
            }
            toolStripStatusLabel1.Text = Empty;
            nTextBox8.Text = "0";
            nTextBox10.Text = "0";
            nTextBox11.Text = "0";
            nTextBox15.Text = "0";
            nTextBox12.Text = "0";
            nTextBox13.Text = "0";
            nTextBox14.Text = "0";
            grid6.Rows.Clear();
            productsVisitorSetting1.ClearData();
            label11.Text = Empty;
            UnTikGrid7();
            grid8.Rows.Clear();
            nTextBox16.Text = "0";
            nTextBox17.Text = "0";
            ClearGrid2();
            tv2_Refresh();
            grid5.Rows.Clear();
            textBox3.Text = Empty;
            // The depot and second brand combos go back to their first item when non-empty.
            if (comboBox4.Items.Count > 0)
            {
                comboBox4.SelectedIndex = 0;
            }
            if (comboBox6.Items.Count > 0)
            {
                comboBox6.SelectedIndex = 0;
            }
            // Runs buttonX2's click handler as the last step of the reset, after all fields are
            // cleared.
            buttonX2.PerformClick();
            dt.Dispose();
        }

        /// <summary>
        /// Switches the shared status field to "edit", the counterpart of the "new" value set by
        /// toolStripButton1_Click.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            status = "edit";
        }
    }
}
