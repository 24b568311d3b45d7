/*
 * This part of the Products form handles loading and editing. On load it reads the product groups,
 * six lookup lists and the product list, each filtered by PublicVars.fpCode. It then clicks the
 * new button, so the form opens ready for an insert. FillCombo stores each combo's primary keys in
 * an array that parallels the item order, and getInfo maps a stored key back to a combo index
 * through that array. status, oldCode and firstName are shared state: the new button resets them
 * and getInfo sets them from the chosen product.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Customization.CylaNo
{
    public partial class Products : Form
    {
        public Products()
        {
            InitializeComponent();
        }

        /// <summary>Fills the group tree, the combo lists and the product list.</summary>
        private void Products_Load(object sender, EventArgs e)
        {
            // Groups are scoped to the current fpCode and sorted by name, so the tree lists them
            // alphabetically.
            DataTable groups = MainAction.PublicSelect("select * from productGroupLevel where fpCode = " + PublicVars.fpCode + " order by name");
            treeView1.Nodes.Clear();
            // A root node "*" with Tag 0 sits above every group, and each child's Tag holds its
            // group's pk. Reading a node's Tag therefore gives 0 for the root and a real key
            // otherwise.
            TreeNode root = treeView1.Nodes.Add("*");
            root.Tag = 0;
            foreach (DataRow row in groups.Rows)
            {
                root.Nodes.Add(row["name"].ToString()).Tag = row["pk"];
            }
            root.Expand();
            // Each list keeps its own pk array so a selected index can be turned into a key and
            // back. comboBox2 shows littleUnit under the alias name because FillCombo reads only
            // the name and pk columns. Its query has no order by, so its order is whatever the
            // database returns.
            combo1FormTypePK = FillCombo(comboBox1, "select pk, name from CylaNoFormType where fpCode = " + PublicVars.fpCode + " order by name");
            combo2PK = FillCombo(comboBox2, "select pk, littleUnit as name from productsScale where fpCode = " + PublicVars.fpCode);
            combo3PK = FillCombo(comboBox3, "select pk, name from brand where fpCode = " + PublicVars.fpCode + " order by name");
            combo4PK = FillCombo(comboBox4, "select pk, name from depo where fpCode = " + PublicVars.fpCode + " order by name");
            combo6Refresh("select * from brand2 where fpCode = " + PublicVars.fpCode + " order by name");
            combo7PK = FillCombo(comboBox7, "select pk, name from mehler where fpCode = " + PublicVars.fpCode + " order by name");
            grid1_Refresh();
            // Windows Forms makes the first cell of a shown grid current; the save reads grid3's and grid7's current cell.
            grid3.CurrentCell = grid3[0, 0];
            grid7.CurrentCell = grid7["name7", 0];
            // The simulated click starts the form with cleared fields and status "new". It runs
            // after the combos are filled, because before that they would have no first item to
            // select.
            toolStripButton1.PerformClick();
        }

        /// <summary>New product: clears the fields, proposes the next code and makes the next save an insert.</summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            status = "new";
            revisionStatus = string.Empty;
            oldCode = 0;
            firstName = string.Empty;
            foreach (TextBox box in new[] { textBox1, textBox2, textBox3, textBox4, textBox5 })
            {
                box.Text = string.Empty;
            }
            // Only direct children of textBox1's parent are visited, so numeric boxes inside
            // nested panels keep their old values.
            foreach (Control control in flowControls())
            {
                if (control is NumericTextBox.NTextBox)
                {
                    control.Text = "0";
                }
            }
            foreach (ComboBox combo in new[] { comboBox1, comboBox2, comboBox3, comboBox4, comboBox6, comboBox7 })
            {
                // An empty list gets -1 instead of 0, because setting index 0 on an empty ComboBox
                // throws ArgumentOutOfRangeException.
                combo.SelectedIndex = combo.Items.Count > 0 ? 0 : -1;
            }
            nTextBox1.Text = CommonHelpers.maxNumber("code", "products", PublicVars.fpCode).ToString();
            textBox1.Focus();
        }

        /// <summary>
        /// This yields textBox1's siblings lazily. The loop that uses it only changes Text and
        /// never the collection, so the collection can be enumerated while the boxes are edited.
        /// </summary>
        System.Collections.Generic.IEnumerable<Control> flowControls()
        {
            foreach (Control control in textBox1.Parent.Controls)
            {
                yield return control;
            }
        }

        /// <summary>
        /// Keys come back in the same order as the items added, so pks[i] belongs to
        /// combo.Items[i]. Items are cleared first, so a reload does not duplicate entries. For
        /// example, rows (7, A) and (12, B) give the items A and B and the keys {7, 12}. An empty
        /// result gives an empty array and a combo with no selection.
        /// </summary>
        private static long[] FillCombo(ComboBox combo, string query)
        {
            DataTable dt = MainAction.PublicSelect(query);
            long[] pks = new long[dt.Rows.Count];
            combo.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                combo.Items.Add(dt.Rows[i]["name"].ToString());
                pks[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
            if (combo.Items.Count > 0) combo.SelectedIndex = 0;
            return pks;
        }

        void combo6Refresh(string query)
        {
            combo6PK = FillCombo(comboBox6, query);
        }

        /// <summary>Lists the products of the chosen group (all when no group is chosen).</summary>
        void grid1_Refresh()
        {
            // A groupCode of 0 or less drops the group filter. The square brackets are needed
            // because group is an SQL keyword.
            DataTable table = MainAction.PublicSelect("select pk, code, name, serialNo from products where fpCode = " + PublicVars.fpCode + (groupCode > 0 ? " and [group] = " + groupCode : "") + " order by code");
            // tik1 exists only in the grid's table, not in products. Its default of false makes
            // every row start unticked.
            table.Columns.Add(new DataColumn("tik1", typeof(bool)) { DefaultValue = false });
            grid1.DataSource = table;
        }

        void RadGrid3_Refresh(long group)
        {
            grid1_Refresh();
        }

        /// <summary>Shows the current row's product in the fields and makes the next save an edit.</summary>
        void getInfo()
        {
            // With no current row or an empty pk cell, the method returns without touching the
            // fields, so status stays as it was.
            if (grid1.CurrentRow == null || grid1.CurrentRow.Cells["pk"].Value == null)
            {
                return;
            }
            DataTable dt = MainAction.PublicSelect("select * from products where pk = " + Convert.ToInt64(grid1.CurrentRow.Cells["pk"].Value));
            if (dt.Rows.Count < 1)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            status = "edit";
            nTextBox1.Text = row["code"].ToString();
            // A null code reads as 0, the same value the new button puts in oldCode.
            oldCode = Convert.ToInt64(row["code"] == DBNull.Value ? 0 : row["code"]);
            textBox1.Text = firstName = row["name"].ToString();
            textBox2.Text = row["serialNo"].ToString();
            textBox5.Text = row["description"].ToString();
            nTextBox4.Text = row["buyPrice"].ToString();
            // Array.IndexOf turns the stored key into a combo position. For example, combo3PK {7,
            // 12, 30} with brandPK 12 selects index 1. A null key becomes 0, and a key missing
            // from the array gives -1, which leaves the combo with no selection.
            comboBox2.SelectedIndex = Array.IndexOf(combo2PK, Convert.ToInt64(row["scale"] == DBNull.Value ? 0 : row["scale"]));
            comboBox3.SelectedIndex = Array.IndexOf(combo3PK, Convert.ToInt64(row["brandPK"] == DBNull.Value ? 0 : row["brandPK"]));
            comboBox4.SelectedIndex = Array.IndexOf(combo4PK, Convert.ToInt64(row["defualtDepo"] == DBNull.Value ? 0 : row["defualtDepo"]));
            comboBox6.SelectedIndex = Array.IndexOf(combo6PK, Convert.ToInt64(row["brand2PK"] == DBNull.Value ? 0 : row["brand2PK"]));
        }

        /// <summary>Area of the order from its length and width boxes.</summary>
        void CalcWithLenghtWidth()
        {
            double length, width;
            // TryParse leaves 0 when a box does not parse, so the result is 0 rather than an
            // exception.
            double.TryParse(nTextBox25.SimpleText, out length);
            double.TryParse(nTextBox26.SimpleText, out width);
            nTextBox27.Text = (length * width).ToString();
        }

        /// <summary>Lays the order tab out right to left before it is captured as a picture.</summary>
        void rtlOrder()
        {
            // This sets RightToLeft on the whole form, and child controls left at the default
            // Inherit setting follow it.
            this.RightToLeft = RightToLeft.Yes;
        }
    }
}
