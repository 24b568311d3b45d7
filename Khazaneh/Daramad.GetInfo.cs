/*
 * Daramad part that fills the form's lists and loads a stored income. It borrows the shared
 * helpers of Hazineh: DefCodeAccounts for the income accounts, FillBankSandoq for grid3 and
 * SelectRow for restoring choices. GetDaramad also seeds the account browser's level and path
 * fields, and GetInfo copies one daramad row into the controls and locks the source choice when
 * the income came through a receipt.
 */
using System;
using System.Data;
using Public;
using Public.DBManagement;

namespace Khazaneh
{
    public partial class Daramad
    {
        /// <summary>
        /// Lists in grid2 the income accounts below the codes of sayerDaramadhaDefCodes and sets the
        /// browser's starting level (firstStep, currentLevel) and path (kol .. tafsili4, history).
        /// </summary>
        private void GetDaramad()
        {
            int level;
            DataTable accounts = Hazineh.DefCodeAccounts("sayerDaramadhaDefCodes", out level);
            grid2.Rows.Clear();
            // With no default codes, grid2 stays empty and firstStep, currentLevel and the path
            // fields keep their previous values.
            if (level == 0)
            {
                return;
            }
            string[] steps = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };
            // Level is 1 based. Level 3, for example, lists tafsili1 accounts, so firstStep
            // becomes "tafsili1".
            firstStep = steps[level - 1];
            currentLevel = level;
            foreach (DataRow row in accounts.Rows)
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
            // Every listed row shares the same ancestors and differs only at the listed level, so
            // the first row gives the path above it.
            DataRow first = accounts.Rows[0];
            kol = Convert.ToInt64(first["kol"]);
            moeen = Convert.ToInt64(first["moeen"]);
            tafsili1 = Convert.ToInt64(first["tafsili1"]);
            tafsili2 = Convert.ToInt64(first["tafsili2"]);
            tafsili3 = Convert.ToInt64(first["tafsili3"]);
            tafsili4 = Convert.ToInt64(first["tafsili4"]);
            long[] path = { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
            // Stores the ancestors one per level from index 1. For level 3, history[1] = kol and
            // history[2] = moeen; index 0 is not touched.
            for (int i = 1; i < level; i++)
            {
                history[i] = path[i - 1];
            }
        }

        /// <summary>Lists the bank accounts and cash boxes the income can be received into.</summary>
        private void grid3_Refresh()
        {
            Hazineh.FillBankSandoq(grid3);
        }

        /// <summary>Loads the income of grid1's current row into the form for editing.</summary>
        void GetInfo()
        {
            if (grid1.Rows.Count < 1 || grid1.CurrentCell == null)
            {
                return;
            }
            // Matches both pk and current period; if no row is found, the form keeps what it had.
            DataTable dt = MainAction.PublicSelect("select * from daramad where pk = " + Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode);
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
            // SelectRow needs both key and name to match; if either differs, the grid's current
            // row stays as it was.
            Hazineh.SelectRow(grid2, "pk2", row["daramadPK"].ToString(), "name2", row["daramadName"].ToString());
            // A null daryaftPK counts as 0, meaning the income was not recorded through a receipt.
            daryaftPK1 = row["daryaftPK"] == DBNull.Value ? 0 : Convert.ToInt64(row["daryaftPK"]);
            bool throughDaryaft = daryaftPK1 > 0;
            radioButton1.Checked = throughDaryaft;
            radioButton2.Checked = !throughDaryaft;
            // Only a direct income has a bank or cash box of its own to reselect in grid3.
            if (!throughDaryaft)
            {
                Hazineh.SelectRow(grid3, "pk3", row["varizPK"].ToString(), "name3", row["varizName"].ToString());
            }
            // For a receipt-linked income, the source is fixed: both radio buttons and grid3 are
            // disabled until the form is reset.
            radioButton1.Enabled = !throughDaryaft;
            radioButton2.Enabled = !throughDaryaft;
            grid3.Enabled = !throughDaryaft;
            tShenavar1.UnSelectItems();
            // Tags stay cleared when the stored value is empty or "0".
            if (row["shenavar"].ToString() != string.Empty && row["shenavar"].ToString() != "0")
            {
                tShenavar1.SetData(Class1.MakeStringToShenavar(row["shenavar"].ToString()));
            }
        }

        /// <summary>Puts the next free document number in nTextBox2.</summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            // Numbering is per period, from the daramad table's code column.
            nTextBox2.Text = Class1.maxNumber("code", "daramad", PublicVars.fpCode).ToString();
        }
    }
}
