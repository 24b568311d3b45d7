/*
 * Lists the daramad records for the current fpCode in grid1, lets the user move through a
 * six-level account tree in grid2, and feeds the bank or sandoq row picked in grid3 to the
 * tShenavar1 control. GetNewHazinehLevel moves the shared currentLevel between beginLevel (from
 * firstStep) and 6. For each level it reloads grid2 from that level's table, filtered by the pk
 * stored in history for the row chosen one level higher, and the kol to tafsili4 fields carry the
 * chosen keys into every new row. On load the form fills the grids, then resets the entry fields
 * through toolStripButton3. Text boxes filter grid1 and grid2 by substring, and key handlers move
 * focus between the inputs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Khazaneh
{
    public partial class Daramad : Form
    {
        /// <summary>
        /// Moves grid2 one level deeper ("up", into the selected row) or one level back ("down")
        /// and reloads grid2 for the level that results. Levels are numbered 1 (kol) to 6
        /// (tafsili4), and beginLevel is the floor for going back. When a level's query returns no
        /// rows or throws, currentLevel is stepped back and grid2 keeps its current list. It is
        /// called by the grid2 double-click, by Enter in grid2_KeyDown and by buttonX3_Click.
        /// </summary>
        private void GetNewHazinehLevel(string upDown)
        {
            DataTable info = new DataTable();
            // The first row of info supplies the kol key used when filling level 2 and level 6
            // rows. If info is empty, reading Rows[0] throws inside those try blocks, and the
            // level is stepped back.
            info = Public.DBManagement.MainAction.PublicSelect("select * from sayerDaramadhaDefCodes where fpCode = " + Public.PublicVars.fpCode);

            // Maps firstStep to beginLevel; a firstStep that matches none of these six strings
            // leaves beginLevel unchanged.
            if (firstStep == "kol")
            {
                beginLevel = 1;
            }

            if (firstStep == "moeen")
            {
                beginLevel = 2;
            }

            if (firstStep == "tafsili1")
            {
                beginLevel = 3;
            }

            if (firstStep == "tafsili2")
            {
                beginLevel = 4;
            }

            if (firstStep == "tafsili3")
            {
                beginLevel = 5;
            }

            if (firstStep == "tafsili4")
            {
                beginLevel = 6;
            }
            
            if (upDown == "up")
            {
                currentLevel++;
            }

            if (upDown == "down")
            {
                // At beginLevel the level is not lowered, so "down" reloads the list of that same
                // level.
                if (currentLevel == beginLevel)
                { }
                else
                {
                    currentLevel--;
                }
            }

            // Copies each nonzero key of the current grid2 row into the kol to tafsili4 fields
            // before loading the new level; a zero column keeps the field's earlier value.
            // Example: a level-3 row holds kol, moeen and its own tafsili1, with zeros below, so
            // only those three fields are refreshed.
            if (Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value) > 0)
            {
                kol = Convert.ToInt64(grid2["kol2", grid2.CurrentCell.RowIndex].Value);
            }

            if (Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value) > 0)
            {
                moeen = Convert.ToInt64(grid2["moeen2", grid2.CurrentCell.RowIndex].Value);
            }

            if (Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value) > 0)
            {
                tafsili1 = Convert.ToInt64(grid2["tafsili1_2", grid2.CurrentCell.RowIndex].Value);
            }

            if (Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value) > 0)
            {
                tafsili2 = Convert.ToInt64(grid2["tafsili2_2", grid2.CurrentCell.RowIndex].Value);
            }

            if (Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value) > 0)
            {
                tafsili3 = Convert.ToInt64(grid2["tafsili3_2", grid2.CurrentCell.RowIndex].Value);
            }

            if (Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value) > 0)
            {
                tafsili4 = Convert.ToInt64(grid2["tafsili4_2", grid2.CurrentCell.RowIndex].Value);
            }

            // The level blocks are checked in rising order. When one of them lowers currentLevel
            // after an empty or failed load, no earlier block runs again, so grid2 is left holding
            // the rows it already had.
            if (currentLevel == 2)
            {
                // Any exception in this block, such as info having no rows, steps the level back
                // just as an empty result does.
                try
                {
                    if (upDown == "up")
                    {
                        // Going up, the pk of the row being entered is stored in history at index
                        // currentLevel - 1. Going down, the stored value is reused, so the same
                        // parent's children are listed again. This level filters by the kol from
                        // info rather than by history[1].
                        history[1] = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                    }

                    DataTable loadMoeen = new DataTable();
                    // Level 2 lists the moeen rows whose kolPk equals the kol from
                    // sayerDaramadhaDefCodes, ordered by name.
                    loadMoeen = Public.DBManagement.MainAction.PublicSelect("select * from moeen where kolPk = " + info.Rows[0]["kol"] + " and fpCode = " + Public.PublicVars.fpCode + "  order by name");

                    if (loadMoeen.Rows.Count < 1)
                    {
                        currentLevel--;
                    }
                    else
                    {
                        // The grid is cleared and refilled only after a nonempty result, so an
                        // empty level never blanks it.
                        grid2.Rows.Clear();
                        grid2.Rows.Add(loadMoeen.Rows.Count);

                        for (int i = 0; i < loadMoeen.Rows.Count; i++)
                        {
                            grid2["pk2", i].Value = loadMoeen.Rows[i]["pk"].ToString();
                            grid2["code2", i].Value = loadMoeen.Rows[i]["code"].ToString();
                            grid2["name2", i].Value = loadMoeen.Rows[i]["name"].ToString();
                            grid2["kol2", i].Value = info.Rows[0]["kol"].ToString();
                            grid2["moeen2", i].Value = loadMoeen.Rows[i]["pk"].ToString();
                            grid2["tafsili1_2", i].Value = "0";
                            grid2["tafsili2_2", i].Value = "0";
                            grid2["tafsili3_2", i].Value = "0";
                            grid2["tafsili4_2", i].Value = "0";
                            // kol and moeen are overwritten on each pass, so after the loop they
                            // hold the last row's keys; they are read again from the selected row
                            // on the next call.
                            kol = Convert.ToInt64(info.Rows[0]["kol"]);
                            moeen = Convert.ToInt64(loadMoeen.Rows[i]["pk"]);
                        }
                    }
                }
                catch { currentLevel--; }
            }

            if (currentLevel == 3)
            {
                try
                {
                    if (upDown == "up")
                    {
                        history[2] = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                    }

                    DataTable loadTafsili1 = new DataTable();
                    // Level 3 joins tafsili1Related to tafsili1 and keeps entries whose moeenpk
                    // equals the pk just stored in history[2]. tafsili1.pk is aliased as tpk so
                    // the row key is read from tafsili1 and not from a pk column of the joined
                    // table.
                    loadTafsili1 = Public.DBManagement.MainAction.PublicSelect("select tafsili1.pk as tpk,* from tafsili1Related inner join tafsili1 on tafsili1Related.tafsili1Pk = tafsili1.pk where tafsili1Related.moeenpk = " + history[2] + " and tafsili1.fpCode = " + Public.PublicVars.fpCode + "  order by name");

                    if (loadTafsili1.Rows.Count < 1)
                    {
                        currentLevel--;
                    }
                    else
                    {
                        grid2.Rows.Clear();
                        grid2.Rows.Add(loadTafsili1.Rows.Count);

                        for (int i = 0; i < loadTafsili1.Rows.Count; i++)
                        {
                            grid2["pk2", i].Value = loadTafsili1.Rows[i]["tpk"].ToString();
                            grid2["code2", i].Value = loadTafsili1.Rows[i]["code"].ToString();
                            grid2["name2", i].Value = loadTafsili1.Rows[i]["name"].ToString();
                            // kol and moeen come from the fields, which hold the keys of the row
                            // that was entered.
                            grid2["kol2", i].Value = kol;
                            grid2["moeen2", i].Value = moeen;
                            grid2["tafsili1_2", i].Value = loadTafsili1.Rows[i]["tpk"].ToString();
                            grid2["tafsili2_2", i].Value = "0";
                            grid2["tafsili3_2", i].Value = "0";
                            grid2["tafsili4_2", i].Value = "0";
                            tafsili1 = Convert.ToInt64(loadTafsili1.Rows[i]["tpk"]);
                        }
                    }
                }
                catch { currentLevel--; }
            }

            if (currentLevel == 4)
            {
                try
                {
                    if (upDown == "up")
                    {
                        history[3] = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                    }

                    DataTable loadTafsili2 = new DataTable();
                    // Level 4 keeps tafsili2 entries linked through tafsili2Related to the
                    // tafsili1 pk stored in history[3].
                    loadTafsili2 = Public.DBManagement.MainAction.PublicSelect("select tafsili2.pk as tpk,* from tafsili2Related inner join tafsili2 on tafsili2Related.tafsili2Pk = tafsili2.pk where tafsili2Related.tafsili1pk = " + history[3] + " and tafsili2.fpCode = " + Public.PublicVars.fpCode + "  order by name");

                    if (loadTafsili2.Rows.Count < 1)
                    {
                        currentLevel--;
                    }
                    else
                    {
                        grid2.Rows.Clear();
                        grid2.Rows.Add(loadTafsili2.Rows.Count);

                        for (int i = 0; i < loadTafsili2.Rows.Count; i++)
                        {
                            // At this level pk2 and tafsili2_2 are both filled from tpk, as at
                            // the tafsili1 and tafsili3 levels.
                            grid2["pk2", i].Value = loadTafsili2.Rows[i]["tpk"].ToString();
                            grid2["code2", i].Value = loadTafsili2.Rows[i]["code"].ToString();
                            grid2["name2", i].Value = loadTafsili2.Rows[i]["name"].ToString();
                            grid2["kol2", i].Value = kol;
                            grid2["moeen2", i].Value = moeen;
                            grid2["tafsili1_2", i].Value = tafsili1;
                            grid2["tafsili2_2", i].Value = loadTafsili2.Rows[i]["tpk"].ToString();
                            grid2["tafsili3_2", i].Value = "0";
                            grid2["tafsili4_2", i].Value = "0";
                            tafsili2 = Convert.ToInt64(loadTafsili2.Rows[i]["tpk"]);
                        }
                    }
                }
                catch { currentLevel--; }
            }

            if (currentLevel == 5)
            {
                try
                {
                    if (upDown == "up")
                    {
                        history[4] = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                    }

                    DataTable loadTafsili3 = new DataTable();
                    // Level 5 keeps tafsili3 entries linked to the tafsili2 pk stored in
                    // history[4], and level 6 below follows the same pattern with history[5].
                    loadTafsili3 = Public.DBManagement.MainAction.PublicSelect("select tafsili3.pk as tpk,* from tafsili3Related inner join tafsili3 on tafsili3Related.tafsili3pk = tafsili3.pk where tafsili3Related.tafsili2pk = " + history[4] + " and tafsili3.fpCode = " + Public.PublicVars.fpCode + "  order by name");

                    if (loadTafsili3.Rows.Count < 1)
                    {
                        currentLevel--;
                    }
                    else
                    {
                        grid2.Rows.Clear();
                        grid2.Rows.Add(loadTafsili3.Rows.Count);

                        for (int i = 0; i < loadTafsili3.Rows.Count; i++)
                        {
                            grid2["pk2", i].Value = loadTafsili3.Rows[i]["tpk"].ToString();
                            grid2["code2", i].Value = loadTafsili3.Rows[i]["code"].ToString();
                            grid2["name2", i].Value = loadTafsili3.Rows[i]["name"].ToString();
                            grid2["kol2", i].Value = kol;
                            grid2["moeen2", i].Value = moeen;
                            grid2["tafsili1_2", i].Value = tafsili1;
                            grid2["tafsili2_2", i].Value = tafsili2;
                            grid2["tafsili3_2", i].Value = loadTafsili3.Rows[i]["tpk"].ToString();
                            grid2["tafsili4_2", i].Value = "0";
                            tafsili3 = Convert.ToInt64(loadTafsili3.Rows[i]["tpk"]);
                        }
                    }
                }
                catch { currentLevel--; }
            }

            if (currentLevel == 6)
            {
                try
                {
                    if (upDown == "up")
                    {
                        history[5] = Convert.ToInt64(grid2["pk2", grid2.CurrentCell.RowIndex].Value);
                    }

                    DataTable loadTafsili4 = new DataTable();
                    loadTafsili4 = Public.DBManagement.MainAction.PublicSelect("select tafsili4.pk as tpk,* from tafsili4Related inner join tafsili4 on tafsili4Related.tafsili4pk = tafsili4.pk where tafsili4Related.tafsili3pk = " + history[5] + " and tafsili4.fpCode = " + Public.PublicVars.fpCode + "  order by name");

                    if (loadTafsili4.Rows.Count < 1)
                    {
                        currentLevel--;
                    }
                    else
                    {
                        grid2.Rows.Clear();
                        grid2.Rows.Add(loadTafsili4.Rows.Count);

                        for (int i = 0; i < loadTafsili4.Rows.Count; i++)
                        {
                            grid2["pk2", i].Value = loadTafsili4.Rows[i]["tpk"].ToString();
                            grid2["code2", i].Value = loadTafsili4.Rows[i]["code"].ToString();
                            grid2["name2", i].Value = loadTafsili4.Rows[i]["name"].ToString();
                            grid2["kol2", i].Value = info.Rows[0]["kol"].ToString();
                            grid2["moeen2", i].Value = moeen;
                            grid2["tafsili1_2", i].Value = tafsili1;
                            grid2["tafsili2_2", i].Value = tafsili2;
                            grid2["tafsili3_2", i].Value = tafsili3;
                            grid2["tafsili4_2", i].Value = loadTafsili4.Rows[i]["tpk"].ToString();
                            tafsili4 = Convert.ToInt64(loadTafsili4.Rows[i]["tpk"]);
                        }
                    }
                }
                catch { currentLevel--; }
            }
        }

        /// <summary>
        /// Reloads grid1 with every daramad row for the current fpCode, ordered by code and then
        /// date, and sums price into hazineh. label6.Tag keeps the raw double total, while
        /// label6.Text shows it formatted by Public.Class1.money. With no rows the grid is only
        /// cleared and label6 keeps its earlier values. Example: prices 1500 and 2500 leave Tag at
        /// 4000.
        /// </summary>
        private void grid1_Refresh()
        {
            grid1.Rows.Clear();
            DataTable loadDaramad = new DataTable();
            loadDaramad = Public.DBManagement.MainAction.PublicSelect("select * from daramad where fpCode = " + Public.PublicVars.fpCode + " order by code,date");

            if (loadDaramad.Rows.Count > 0)
            {
                grid1.Rows.Add(loadDaramad.Rows.Count);
                double hazineh = 0;

                for (int i = 0; i < loadDaramad.Rows.Count; i++)
                {
                    grid1["pk1", i].Value = loadDaramad.Rows[i]["pk"].ToString();
                    grid1["code1", i].Value = loadDaramad.Rows[i]["code"].ToString();
                    grid1["date1", i].Value = loadDaramad.Rows[i]["date"].ToString();
                    grid1["fishcode1", i].Value = loadDaramad.Rows[i]["fishCode"].ToString();
                    grid1["description1", i].Value = loadDaramad.Rows[i]["description"].ToString();
                    grid1["price1", i].Value = Public.Class1.money(loadDaramad.Rows[i]["price"].ToString());
                    hazineh = hazineh + Convert.ToDouble(loadDaramad.Rows[i]["price"]);
                }

                label6.Tag = hazineh;
                label6.Text = Public.Class1.money(hazineh.ToString());
            }
        }

        /// <summary>
        /// Returns a two-element array holding the level name and the pk of the deepest nonzero
        /// key, checked from tafsili4 upward. kol is the fallback, even when kolPK is 0. Example:
        /// (5, 12, 40, 0, 0, 0) returns {"tafsili1", "40"}.
        /// </summary>
        static string[] GetHesabLastLevel(long kolPK, long moeenPK, long tafsili1PK, long tafsili2PK, long tafsili3PK, long tafsili4PK)
        {
            string level = string.Empty;
            string levelPk = string.Empty;

            if (tafsili4PK > 0)
            {
                level = "tafsili4";
                levelPk = tafsili4PK.ToString();
            }
            else if (tafsili3PK > 0) //if tafsili 4 is 0 then check tafsili3
            {
                level = "tafsili3";
                levelPk = tafsili3PK.ToString();
            }
            else if (tafsili2PK > 0) //if tafsili 3 is 0 then check tafsili2
            {
                level = "tafsili2";
                levelPk = tafsili2PK.ToString();
            }
            else if (tafsili1PK > 0) //if tafsili 2 is 0 then check tafsili1
            {
                level = "tafsili1";
                levelPk = tafsili1PK.ToString();
            }
            else if (moeenPK > 0)   //if tafsili 1 is 0 then check moeen
            {
                level = "moeen";
                levelPk = moeenPK.ToString();
            }
            else
            {       //if moeen is 0, then...it's kol
                level = "kol";
                levelPk = kolPK.ToString();
            }

            string[] sendInfo = new string[2];
            sendInfo[0] = level;
            sendInfo[1] = levelPk;

            return sendInfo;
        }

        /// <summary>
        /// Clears tShenavar1's Bank and Sandoq groups, then hands SetManual a list with at most one
        /// {type, pk} pair, taken from grid3's current row according to the Tag of its type3 cell.
        /// When grid3 is empty the list passed is empty. The current row's type3 Tag and pk3 Value
        /// must be non-null, or ToString throws.
        /// </summary>
        void SetShenavarElements()
        {
            Public.Class1 tools = new Public.Class1();
            tShenavar1.UnTikaShenavarGroupItems(Public.Class1.ShenavarGroups.Bank);
            tShenavar1.UnTikaShenavarGroupItems(Public.Class1.ShenavarGroups.Sandoq);

            List<string[]> manualInfo = new List<string[]>();
            
            if (grid3.Rows.Count > 0)
            {
                if (grid3["type3", grid3.CurrentCell.RowIndex].Tag.ToString() == "bank")
                {
                    string[] bankInfo = new string[2];
                    bankInfo[0] = "bank";
                    bankInfo[1] = grid3["pk3", grid3.CurrentCell.RowIndex].Value.ToString();
                    manualInfo.Add(bankInfo);
                }

                if (grid3["type3", grid3.CurrentCell.RowIndex].Tag.ToString() == "sandoq")
                {
                    string[] sandoqInfo = new string[2];
                    sandoqInfo[0] = "sandoq";
                    sandoqInfo[1] = grid3["pk3", grid3.CurrentCell.RowIndex].Value.ToString();
                    manualInfo.Add(sandoqInfo);
                }
            }

            tShenavar1.SetManual(manualInfo);
        }

        /// <summary>
        /// Appends fpName and userName to the caption. tShenavar1 is shown when hasLock is false;
        /// otherwise it is hidden only when DetermineLockLevel(2) returns false, and its designer
        /// setting stands in every other case. The grids are filled before
        /// toolStripButton3.PerformClick resets the entry fields and sets status to "new".
        /// </summary>
        private void Hazineh_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
            if (!Public.PublicVars.hasLock)
            {
                tShenavar1.Visible = true;
            }
            else
            {
                if (!Public.Class1.DetermineLockLevel(2)) { tShenavar1.Visible = false; }
            }

            Public.Class1 tools = new Public.Class1();
            // When GetDecimalPrice returns true, nTextBox1 switches to Money mode.
            if (tools.GetDecimalPrice()) { nTextBox1.Mode = NumericTextBox.NTextBox.TextBoxMode.Money; };

            Public.Class1.SetLanguageToPersian();

            grid1.ContextMenuStrip = contextMenuStrip1;
            calendar1.SetDate(Public.Class1.GetCurrentDate());
            GetDaramad();
            grid1_Refresh();
            grid3_Refresh();
            toolStripButton3.PerformClick();
            nTextBox2.Focus();
            nTextBox2.Select();
        }

        /// <summary>
        /// Any exception thrown while changing level, for example with no current cell, is
        /// discarded here.
        /// </summary>
        private void grid2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                GetNewHazinehLevel("up");
            }
            catch
            { }
        }

        /// <summary>
        /// F7 opens the Coding dialog at level 3 or deeper and CodingKolMoeen below that, both
        /// modal. Up on the first row sends focus to the grid2 filter box nTextBox3, Left goes to
        /// grid3, Backspace clicks buttonX3 to go back one level, and Enter goes one level deeper.
        /// </summary>
        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F7)
            {
                if (currentLevel >= 3)
                {
                    Dossiers.Mali.Coding cd = new Dossiers.Mali.Coding();
                    cd.ShowDialog();
                }
                else
                {
                    Dossiers.Mali.CodingKolMoeen ckm = new Dossiers.Mali.CodingKolMoeen();
                    ckm.ShowDialog();
                }
            }

            if (e.KeyCode == Keys.Up)
            {
                if (grid2.CurrentCell.RowIndex == 0)
                {
                    nTextBox3.Focus();
                }
            }

            if (e.KeyCode == Keys.Left)
            {
                grid3.Focus();
            }

            if (e.KeyCode == Keys.Back)
            {
                buttonX3.PerformClick();
            }

            if (e.KeyCode == Keys.Enter)
            {
                GetNewHazinehLevel("up");
            }
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            GetNewHazinehLevel("down");
        }

        /// <summary>
        /// Each entry field turns yellow while it has focus and back to white when focus leaves.
        /// </summary>
        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.Yellow;
        }

        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Entering nTextBox1 also checks radioButton2.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.Yellow;
            radioButton2.Checked = true;
        }

        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.Yellow;
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.White;
        }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;
        }

        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.White;
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
        }

        /// <summary>
        /// Shows a grid1 row when its code, description, fishcode or date contains the trimmed
        /// filter text, and shows every row when the text is empty. Any exception, such as a null
        /// cell value, is swallowed, so rows already checked keep their new visibility.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (textBox1.Text == string.Empty)
                {
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        grid1.Rows[i].Visible = true;
                    }
                }
                else
                {
                    // When the last character typed is Persian yeh (U+06CC), every occurrence is
                    // replaced with Arabic yeh (U+064A) and the caret moves to the end. Setting
                    // Text raises this handler again, but the last character is then the Arabic
                    // form, so no further replacement happens and filtering runs on the converted
                    // text.
                    if (textBox1.Text.Substring(textBox1.Text.Length - 1, 1) == "ی")
                    {
                        textBox1.Text = textBox1.Text.Replace("ی", "ي");
                        textBox1.Select(textBox1.Text.Length, 1);
                    }

                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        if (grid1["code1", i].Value.ToString().Contains(textBox1.Text.Trim()) || grid1["description1", i].Value.ToString().Contains(textBox1.Text.Trim()) || grid1["fishcode1", i].Value.ToString().Contains(textBox1.Text.Trim()) || grid1["date1", i].Value.ToString().Contains(textBox1.Text.Trim()))
                        {
                            grid1.Rows[i].Visible = true;
                        }
                        else
                        {
                            grid1.Rows[i].Visible = false;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Filters grid2 by name2 only; an empty box makes every row visible again. Unlike the
        /// grid1 filter, it has no catch, so a null name2 value throws.
        /// </summary>
        private void nTextBox3_TextChanged(object sender, EventArgs e)
        {
            if (nTextBox3.Text == string.Empty)
            {
                for (int i = 0; i < grid2.Rows.Count; i++)
                {
                    grid2.Rows[i].Visible = true;
                }
            }
            else
            {
                for (int i = 0; i < grid2.Rows.Count; i++)
                {
                    if (grid2["name2", i].Value.ToString().Contains(nTextBox3.Text.Trim()))
                    {
                        grid2.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid2.Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Enter in nTextBox5 moves focus to nTextBox4, and Up and Down in its KeyDown handler move
        /// to grid3 or nTextBox4.
        /// </summary>
        private void nTextBox5_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                nTextBox4.Focus();
            }
        }

        /// <summary>
        /// Down or Up moves focus to buttonX1 or nTextBox4; Enter in nTextBox1_KeyPress also moves
        /// to buttonX1.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                buttonX1.Focus();
            }

            if (e.KeyCode == Keys.Up)
            {
                nTextBox4.Focus();
            }
        }

        private void nTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                grid3.Focus();
            }

            if (e.KeyCode == Keys.Down)
            {
                nTextBox4.Focus();
            }
        }

        private void nTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                buttonX1.Focus();
            }
        }

        /// <summary>
        /// Sets the tik cell to true on every selected grid1 row; toolStripMenuItem2 sets it back
        /// to false the same way.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1.Rows[i].Selected))
                {
                    grid1["tik", i].Value = true;
                }
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1.Rows[i].Selected))
                {
                    grid1["tik", i].Value = false;
                }
            }
        }

        /// <summary>
        /// Returns the form to new-entry state. It unselects tShenavar1 items, re-enables buttonX1,
        /// toolStripButton2, both radio buttons and grid3, clicks buttonX2, and sets status to
        /// "new". It also clears nTextBox1 and nTextBox5, sets calendar1 to the current date and
        /// focuses nTextBox2.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            tShenavar1.UnSelectItems();
            buttonX1.Enabled = true;
            toolStripButton2.Enabled = true;
            buttonX2.PerformClick();
            radioButton1.Enabled = true;
            radioButton2.Enabled = true;
            grid3.Enabled = true;

            status = "new";
            nTextBox1.Text = "0";
            nTextBox5.Text = string.Empty;
            nTextBox1.Text = string.Empty;
            calendar1.SetDate(Public.Class1.GetCurrentDate());
            nTextBox2.Focus();
        }
    }
}
