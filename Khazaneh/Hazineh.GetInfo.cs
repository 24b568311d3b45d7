/*
 * Expense (hazineh) form logic, plus static helpers that Daramad reuses. DefCodeAccounts turns a
 * defaults table into the list of selectable accounts, FillBankSandoq lists bank accounts and cash
 * boxes with their account paths, and SelectRow restores a saved choice in a grid. On load, the
 * form fills the expense accounts, the period's expenses with their total, and the money sources,
 * then resets itself to a new document, which also fetches the next number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Khazaneh
{
    public partial class Hazineh
    {
        /// <summary>
        /// Account levels from top to bottom. Index i is level i + 1, and each name is also a table
        /// name.
        /// </summary>
        static readonly string[] levelNames = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };

        /// <summary>
        /// The accounts one level below the deepest code of the given defaults table (hazinehDefCodes,
        /// sayerDaramadhaDefCodes): a kol lists its moeens, a moeen its related tafsili1s, and so on.
        /// Each row has pk, code, name and the path kol..tafsili4; level is the listed level (1 = kol ...
        /// 6 = tafsili4). An account without children is listed itself.
        /// </summary>
        internal static DataTable DefCodeAccounts(string defTable, out int level)
        {
            // Columns are added without a type, so every value is stored as a string and callers
            // convert as needed.
            DataTable list = new DataTable();
            foreach (string column in new[] { "pk", "code", "name", "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" })
            {
                list.Columns.Add(column);
            }
            level = 0;
            DataTable info = MainAction.PublicSelect("select * from " + defTable + " where fpCode = " + PublicVars.fpCode);
            if (info.Rows.Count < 1)
            {
                return list;
            }
            long[] path = new long[6];
            int deepest = -1;
            // Takes the path from the top level down and stops at the first null or non-positive
            // level. For kol = 5, moeen = 12, tafsili1 = 0, path becomes {5, 12, 0, 0, 0, 0} and
            // deepest = 1.
            for (int i = 0; i < 6 && info.Rows[0][levelNames[i]] != DBNull.Value && Convert.ToInt64(info.Rows[0][levelNames[i]]) > 0; i++)
            {
                path[i] = Convert.ToInt64(info.Rows[0][levelNames[i]]);
                deepest = i;
            }
            // A defaults row with no usable kol gives an empty list and level 0.
            if (deepest < 0)
            {
                return list;
            }
            DataTable children = new DataTable();
            // Moeens hang directly on a kol. Deeper levels are linked through a <level>Related
            // table keyed by the parent's pk.
            if (deepest == 0)
            {
                children = MainAction.PublicSelect("select pk, code, name from moeen where kolPk = " + path[0] + " and fpCode = " + PublicVars.fpCode + " order by name");
            }
            else if (deepest < 5)
            {
                // In the example, deepest = 1 gives child = "tafsili1", and the query joins
                // tafsili1Related to tafsili1 where tafsili1Related.moeenpk = 12.
                string child = levelNames[deepest + 1];
                children = MainAction.PublicSelect("select " + child + ".pk, " + child + ".code, " + child + ".name from " + child + "Related inner join " + child + " on " + child + "Related." + child + "Pk = " + child + ".pk where " +
                    child + "Related." + levelNames[deepest] + "pk = " + path[deepest] + " and " + child + ".fpCode = " + PublicVars.fpCode + " order by name");
            }
            // Children are at index deepest + 1, which is level deepest + 2: 3 in the example.
            level = deepest + 2;
            if (children.Rows.Count < 1)
            {
                // Reached when the deepest account has no children, including a tafsili4, which
                // has no child level. The account itself is listed by pk alone, and level drops to
                // deepest + 1 (2 in the example).
                children = MainAction.PublicSelect("select pk, code, name from " + levelNames[deepest] + " where pk = " + path[deepest]);
                level = deepest + 1;
            }
            foreach (DataRow child in children.Rows)
            {
                // Only the listed level's slot changes per row; for the fallback it rewrites the
                // same pk. Deeper slots stay 0.
                path[level - 1] = Convert.ToInt64(child["pk"]);
                list.Rows.Add(child["pk"], child["code"], child["name"], path[0], path[1], path[2], path[3], path[4], path[5]);
            }
            return list;
        }

        /// <summary>Fills a grid with the bank accounts and cash boxes money can come from or go to; the type cell's Tag says which ("bank", "sandoq").</summary>
        internal static void FillBankSandoq(DataGridView grid)
        {
            // The grid needs columns pk3, name3, type3 and the six path columns.
            grid.Rows.Clear();
            // Banks come first, then cash boxes, each in priority then name order.
            foreach (string table in new[] { "bank1", "sandoq" })
            {
                foreach (DataRow row in MainAction.PublicSelect("select * from " + table + " where fpCode = " + PublicVars.fpCode + " order by priority,name").Rows)
                {
                    int i = grid.Rows.Add();
                    grid["pk3", i].Value = row["pk"].ToString();
                    grid["name3", i].Value = row["name"].ToString();
                    // The Tag holds a fixed key used by SetShenavarElements; the Value holds the
                    // displayed label.
                    grid["type3", i].Tag = table == "bank1" ? "bank" : "sandoq";
                    grid["type3", i].Value = table == "bank1" ? "بانک" : "صندوق";
                    grid["kol3", i].Value = row["kol"].ToString();
                    grid["moeen3", i].Value = row["moeen"].ToString();
                    grid["tafsili1_3", i].Value = row["tafsili1"].ToString();
                    grid["tafsili2_3", i].Value = row["tafsili2"].ToString();
                    grid["tafsili3_3", i].Value = row["tafsili3"].ToString();
                    grid["tafsili4_3", i].Value = row["tafsili4"].ToString();
                }
            }
        }

        /// <summary>Lists the expense accounts (below hazinehDefCodes) in grid2.</summary>
        private void GetHazineh()
        {
            int level;
            grid2.Rows.Clear();
            // The level output is not used here, so no browser state is set, unlike Daramad.
            foreach (DataRow row in DefCodeAccounts("hazinehDefCodes", out level).Rows)
            {
                int i = grid2.Rows.Add();
                grid2["pk2", i].Value = row["pk"];
                grid2["code2", i].Value = row["code"];
                grid2["name2", i].Value = row["name"];
                grid2["kol2", i].Value = row["kol"];
                grid2["moeen2", i].Value = row["moeen"];
                grid2["tafsili1_2", i].Value = row["tafsili1"];
                grid2["tafsili2_2", i].Value = row["tafsili2"];
                grid2["tafsili3_2", i].Value = row["tafsili3"];
                grid2["tafsili4_2", i].Value = row["tafsili4"];
            }
            firstLine = true;
        }

        /// <summary>Reloads the period's expenses into grid1 and their total into label6.</summary>
        private void grid1_Refresh()
        {
            grid1.Rows.Clear();
            double total = 0;
            foreach (DataRow row in MainAction.PublicSelect("select * from hazineh where fpCode = " + PublicVars.fpCode + " order by code,date").Rows)
            {
                int i = grid1.Rows.Add();
                grid1["pk1", i].Value = row["pk"].ToString();
                grid1["code1", i].Value = row["code"].ToString();
                grid1["date1", i].Value = row["date"].ToString();
                grid1["fishcode1", i].Value = row["fishCode"].ToString();
                grid1["description1", i].Value = row["description"].ToString();
                grid1["price1", i].Value = Class1.money(row["price"].ToString());
                // Sums raw prices; two rows of 1500 and 2500 give 4000.
                total += Convert.ToDouble(row["price"]);
            }
            // Tag keeps the total as a number, Text keeps it formatted for display.
            label6.Tag = total;
            label6.Text = Class1.money(total.ToString());
        }

        /// <summary>Loads the expense of grid1's current row into the form for editing.</summary>
        void GetInfo()
        {
            if (grid1.Rows.Count < 1 || grid1.CurrentCell == null)
            {
                return;
            }
            // Matches both pk and current period; if no row is found, the form keeps what it had.
            DataTable dt = MainAction.PublicSelect("select * from hazineh where pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            nTextBox2.Text = row["code"].ToString();
            calendar1.SetDate(row["date"].ToString());
            time = row["time"].ToString();
            nTextBox5.Text = row["fishCode"].ToString();
            nTextBox4.Text = row["description"].ToString();
            nTextBox1.Text = row["price"].ToString();
            SelectRow(grid2, "pk2", row["hazinehPK"].ToString(), "name2", row["hazinehName"].ToString());
            // A null pardakhtPK counts as 0, meaning the expense was not paid through a payment
            // document.
            pardakhPK1 = row["pardakhtPK"] == DBNull.Value ? 0 : Convert.ToInt64(row["pardakhtPK"]);
            bool throughPardakht = pardakhPK1 > 0;
            radioButton1.Checked = throughPardakht;
            radioButton2.Checked = !throughPardakht;
            if (!throughPardakht)
            {
                // Only a direct expense has its own bank or cash box to reselect in grid3.
                SelectRow(grid3, "pk3", row["bardashtPK"].ToString(), "name3", row["bardashtName"].ToString());
            }
            // For a payment-linked expense, the source is fixed: both radio buttons and grid3 are
            // disabled until the form is reset.
            radioButton1.Enabled = !throughPardakht;
            radioButton2.Enabled = !throughPardakht;
            grid3.Enabled = !throughPardakht;
            tShenavar1.UnSelectItems();
            // Tags stay cleared when the stored value is empty or "0".
            if (row["shenavar"].ToString() != string.Empty && row["shenavar"].ToString() != "0")
            {
                tShenavar1.SetData(Class1.MakeStringToShenavar(row["shenavar"].ToString()));
            }
        }

        /// <summary>Makes the row whose key and name cells hold the given values the grid's current row.</summary>
        internal static void SelectRow(DataGridView grid, string keyColumn, string key, string nameColumn, string name)
        {
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                // Compares text, so a null cell counts as an empty string. The first row matching
                // both values wins, and if none matches, the current cell is left unchanged.
                if (Convert.ToString(grid[keyColumn, i].Value) == key && Convert.ToString(grid[nameColumn, i].Value) == name)
                {
                    grid.CurrentCell = grid[nameColumn, i];
                    return;
                }
            }
        }

        /// <summary>Marks, in the tags (shenavar), the bank or cash box chosen in grid3.</summary>
        void SetShenavarElements()
        {
            // Clears both money-source groups first, so at most the one chosen source ends up
            // ticked.
            tShenavar1.UnTikaShenavarGroupItems(Class1.ShenavarGroups.Bank);
            tShenavar1.UnTikaShenavarGroupItems(Class1.ShenavarGroups.Sandoq);
            List<string[]> items = new List<string[]>();
            // Only a direct expense (radioButton2) ticks a source. Otherwise an empty list is
            // passed.
            if (grid3.Rows.Count > 0 && grid3.CurrentCell != null && radioButton2.Checked)
            {
                // The pair is the Tag set by FillBankSandoq ("bank" or "sandoq") and the row's pk.
                items.Add(new string[] { grid3["type3", grid3.CurrentCell.RowIndex].Tag.ToString(), grid3["pk3", grid3.CurrentCell.RowIndex].Value.ToString() });
            }
            tShenavar1.SetManual(items);
        }

        private void Hazineh_Load(object sender, EventArgs e)
        {
            Text = Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;
            if (PublicVars.hasLock && !Class1.DetermineLockLevel(2))
            {
                // The tags control is hidden when a lock is present and level 2 is not allowed.
                tShenavar1.Visible = false;
            }
            Class1.SetLanguageToPersian();
            calendar1.SetDate(Class1.GetCurrentDate());
            GetHazineh();
            grid1_Refresh();
            FillBankSandoq(grid3);
            // Grids are filled before the reset, which puts the form in "new" state and fetches
            // the next number.
            toolStripButton3.PerformClick();
            nTextBox2.Focus();
        }

        /// <summary>Resets the form to a new expense.</summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            tShenavar1.UnSelectItems();
            buttonX1.Enabled = true;
            toolStripButton2.Enabled = true;
            // Fills nTextBox2 with the next number from the hazineh table.
            buttonX2.PerformClick();
            radioButton1.Enabled = true;
            radioButton2.Enabled = true;
            // A new expense defaults to a direct payment from a bank or cash box, with the
            // controls that GetInfo may have locked enabled again.
            radioButton2.Checked = true;
            grid3.Enabled = true;
            status = "new";
            nTextBox1.Text = string.Empty;
            nTextBox4.Text = string.Empty;
            nTextBox5.Text = string.Empty;
            calendar1.SetDate(Class1.GetCurrentDate());
            nTextBox2.Focus();
        }

        /// <summary>Puts the next free document number in nTextBox2.</summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            nTextBox2.Text = Class1.maxNumber("code", "hazineh", PublicVars.fpCode).ToString();
        }

        private void PrintA5(bool onTime, string time)
        {
            try
            {
                Stimulsoft.Report.StiReport rep = new Stimulsoft.Report.StiReport();
                // Loads the A5 template from print\reports\Khazaneh under the startup folder and
                // compiles it before setting its variables.
                rep.Load(Application.StartupPath + "\\print\\reports\\Khazaneh\\HazinehA5.mrt");
                rep.Compile();
                rep["date"] = calendar1.GetDate() + " " + time;
                rep["sanadNo"] = nTextBox2.SimpleText;
                rep["type"] = grid2["name2", grid2.CurrentCell.RowIndex].Value.ToString();
                // The payment type is a fixed label for payment-linked expenses; otherwise it is
                // the name of the bank or cash box chosen in grid3.
                rep["pardakhtType"] = radioButton1.Checked ? "پرداخت" : grid3["name3", grid3.CurrentCell.RowIndex].Value.ToString();
                rep["fishNo"] = nTextBox5.SimpleText;
                rep["Description"] = nTextBox4.Text;
                rep["price"] = Class1.money(nTextBox1.SimpleText);
                if (onTime)
                {
                    // Prints straight away without the print dialog; otherwise the report is
                    // previewed over this form.
                    rep.Print(false);
                }
                else
                {
                    rep.Show(this);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing template file or a grid with no current cell, is
                // shown as a message instead of escaping.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
