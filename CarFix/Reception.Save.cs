/*
 * Writes the reception form to the database. buttonX1_Click, also reached from toolStripButton9,
 * builds one list of alternating parameter names and values and turns it into an update or an
 * insert on carreception. It then deletes and re-inserts every detail row of the reception from
 * the grids, vahedUsers and khedmatToUser. Insert, Key, UserKey and Time turn controls into
 * parameter values. After the save, status becomes "edit", so a second click updates the same row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Public;
using DBManagement = Public.DBManagement;

namespace CarFix
{
    public partial class Reception : Form
    {
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // The toolbar button runs exactly the same save as buttonX1.
            buttonX1_Click(sender, e);
        }

        /// <summary>Saves the reception the way GetInfo and the prints read it back: a new one gets the next number, one loaded
        /// by GetInfo (status "edit") is updated; its ticked lists (*Submit), the units' users, the repairmen's services
        /// and the expert's services are written again.</summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // A customer is required, because combo11PK is indexed by SelectedIndex just below.
            if (comboBox11.SelectedIndex == -1)
            {
                MessageBox.Show("لطفا مشتری را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBox11.Focus();
                return;
            }
            long fpCode = PublicVars.fpCode;
            // Pairs of parameter name and value. Each name without its '@' is also the
            // carreception column, which is how both the update and the insert build their column
            // lists. Unchosen combos give 0 through Key, and an empty date or start time falls
            // back to the current one.
            List<object> values = new List<object>
            {
                "@customerPK", combo11PK[comboBox11.SelectedIndex], "@typePK", Key(combo1PK, comboBox1), "@brandPK", Key(combo2PK, comboBox2),
                "@modelPK", Key(combo3PK, comboBox3), "@classPK", Key(combo4PK, comboBox4), "@tipPK", Key(combo5PK, comboBox5),
                "@colorPK", Key(combo7PK, comboBox7), "@guaranteeTypePK", Key(combo8PK, comboBox8), "@bimehPK", Key(combo9PK, comboBox9), "@karshenasPK", 0,
                "@heramColorPK", radDropDownList2.SelectedItem == null ? 0 : radDropDownList2.SelectedItem.Tag,
                "@pdate", calendar2.GetDate() == string.Empty ? Class1.GetCurrentDate() : calendar2.GetDate(),
                "@pTime", maskedTextBox1.Text.Trim() == string.Empty ? Class1.GetCurrentTime() : Time(maskedTextBox1, maskedTextBox2, maskedTextBox3),
                "@tahvilDate", calendar1.GetDate(), "@tahvilTime", Time(maskedTextBox6, maskedTextBox5, maskedTextBox4), "@getFactoryDate", calendar3.GetDate(),
                "@fuelStatus", Convert.ToInt32(numericUpDown1.Value), "@serviceNo", nTextBox10.SimpleText, "@year", textBox1.Text.Trim(), "@shasiNo", textBox6.Text.Trim(),
                "@motorNo", textBox7.Text.Trim(), "@vin", textBox15.Text.Trim(), "@ssc", textBox17.Text.Trim(), "@codeModel", textBox19.Text.Trim(),
                "@delivery", textBox18.Text.Trim(), "@karkardNow", nTextBox5.SimpleText, "@guaranteeNo", nTextBox6.SimpleText,
                "@pelakIran", (nTextBox4.SimpleText + " " + nTextBox3.SimpleText + " " + comboBox6.Text.Trim() + " " + nTextBox2.SimpleText).Trim(),
                "@pelakIran1", nTextBox2.SimpleText, "@pelakIran2", comboBox6.Text.Trim(), "@pelakIran3", nTextBox3.SimpleText, "@pelakIran4", nTextBox4.SimpleText,
                "@pelakSayer", textBox8.Text.Trim(), "@tahvilDahandeh", nTextBox7.Text.Trim(), "@tahvilDahandehTel", textBox12.Text.Trim(),
                "@hodoodHazineh", nTextBox9.SimpleText, "@dastoorKar", nTextBox8.Text.Trim(), "@heramNo", nTextBox11.SimpleText,
                "@address", textBox3.Text.Trim(), "@tel", textBox4.Text.Trim(), "@workTel", textBox16.Text.Trim(), "@mobile", textBox5.Text.Trim(),
                "@visitLastTimeDate", calendar4.GetDate(), "@visitLastTimeTime", Time(maskedTextBox9, maskedTextBox8), "@visitLastTimeUser", UserKey(label54),
                "@visitLastTimeTik", Convert.ToInt64(checkBox11.Checked), "@orderSpecialProductDate", calendar5.GetDate(),
                "@orderSpecialProductTime", Time(maskedTextBox12, maskedTextBox11), "@orderSpecialProductUser", UserKey(label55),
                "@orderSpecialProductTik", Convert.ToInt64(checkBox12.Checked), "@productRecievedDate", calendar6.GetDate(),
                "@productRecievedTime", Time(maskedTextBox15, maskedTextBox14), "@productRecievedUser", UserKey(label59),
                "@productRecievedTik", Convert.ToInt64(checkBox13.Checked), "@visitSubmitDate", calendar7.GetDate(),
                "@visitSubmitTime", Time(maskedTextBox10, maskedTextBox7), "@visitSubmitUser", UserKey(label52),
                "@visitSubmitTik", Convert.ToInt64(checkBox14.Checked), "@lastStartTime", Time(maskedTextBox17, maskedTextBox16),
                "@ReceptionParking", textBox13.Text.Trim(), "@tamiratTime", textBox14.Text.Trim(), "@customerVIP", Convert.ToInt64(checkBox2.Checked),
                "@customerRR", Convert.ToInt64(checkBox3.Checked), "@customerWaiting", Convert.ToInt64(checkBox4.Checked),
                "@actionWarranty", Convert.ToInt64(checkBox5.Checked), "@actionInternal", Convert.ToInt64(checkBox6.Checked),
                "@actionMaintenance", Convert.ToInt64(checkBox7.Checked), "@periodService", Convert.ToInt64(checkBox8.Checked),
                "@keepParts", Convert.ToInt64(checkBox9.Checked), "@carwash", Convert.ToInt64(checkBox10.Checked), "@drive", Convert.ToInt64(checkBox1.Checked),
                "@malekProb", textBox9.Text.Trim(), "@karshenasProb", textBox10.Text.Trim(), "@description", textBox2.Text.Trim(),
                "@shematicDown", downMS, "@shematicUP", upMS
            };
            long pk;
            string code;
            if (status == "edit")
            {
                pk = Convert.ToInt64(rTextBox1.Tag);
                code = rTextBox1.Text.Trim();
                string sets = string.Empty;
                for (int i = 0; i < values.Count; i += 2)
                    sets += (i == 0 ? "" : ", ") + values[i].ToString().Substring(1) + " = " + values[i];
                // @pk is appended after the set list is built, so it only feeds the where clause.
                values.AddRange(new object[] { "@pk", pk });
                DBManagement.MainAction.Execute("update carreception set " + sets + " where pk = @pk", PublicVars.publicConString, values.ToArray());
            }
            else
            {
                // The next number is the highest pCode under this fpCode read as an integer, plus
                // one: 41 gives 42, and ifnull makes the first reception 1.
                code = DBManagement.MainAction.PublicScalarParams("select ifnull(max(cast(pCode as integer)), 0) + 1 from carreception where fpCode = @fp", "@fp", fpCode).ToString();
                // created/createddate mark the receptions of the day that EvsaLia.EvsaLiaCreate uploads to the CRM.
                values.AddRange(new object[] { "@pCode", code, "@userPK", PublicVars.userPK, "@created", 1, "@createddate", Class1.GetCurrentDate(), "@fpCode", fpCode });
                // The pairs added above are included, so the insert also stores the number, the
                // user, the created flags and fpCode.
                string columns = string.Empty, names = string.Empty;
                for (int i = 0; i < values.Count; i += 2)
                {
                    columns += (i == 0 ? "" : ", ") + values[i].ToString().Substring(1);
                    names += (i == 0 ? "" : ", ") + values[i];
                }
                // The value Execute returns is used as the new reception's key for every detail
                // row below.
                pk = DBManagement.MainAction.Execute("insert into carreception (" + columns + ") values (" + names + ")", PublicVars.publicConString, values.ToArray());
            }

            // grids[l] pairs with lists[l]: its cells are "tik" and "pk" plus lists[l, 0]. For
            // example, grid8 uses tik8 and pk8 and writes roomPK into CarRoomSubmit. grid7 is
            // saved separately below.
            DataGridView[] grids = { grid1, grid2, grid3, grid4, grid5, grid6, grid8 };
            string[,] lists = { { "1", "CarCheraghSubmit", "cheraghPK" }, { "2", "CarAyenehSubmit", "ayenehPK" }, { "3", "CarBadanehSubmit", "badanehPK" },
                { "4", "CarMotoriSubmit", "motoriPK" }, { "5", "CarLastikSubmit", "lastikPK" }, { "6", "CarToolsSubmit", "toolsPK" }, { "8", "CarRoomSubmit", "roomPK" } };
            string[] detail = { "CarReceptionVahed", "CarKhadamatToReception", "CarFixReceptionKarshenasKhadamat" };
            // Indexes 0 to 6 walk the seven submit tables and 7 to 9 the three detail tables. All
            // rows of this reception are deleted, so a tick removed in the form disappears from
            // the database.
            for (int l = 0; l < lists.GetLength(0) + detail.Length; l++)
                DBManagement.MainAction.Execute("delete from " + (l < lists.GetLength(0) ? lists[l, 1] : detail[l - lists.GetLength(0)]) + " where receptionpk = @r and fpCode = @fp", PublicVars.publicConString, "@r", pk, "@fp", fpCode);
            for (int l = 0; l < grids.Length; l++)
                for (int i = 0; i < grids[l].Rows.Count; i++)
                    if (Convert.ToBoolean(grids[l]["tik" + lists[l, 0], i].Value))
                        Insert(lists[l, 1] + " (receptionpk, fpCode, " + lists[l, 2] + ")", pk, fpCode, grids[l]["pk" + lists[l, 0], i].Value);
            // Bounded by both grid7 and vahedUsers. Each user of a ticked unit gets one
            // CarReceptionVahed row.
            for (int i = 0; i < grid7.Rows.Count && i < vahedUsers.Length; i++)
                if (Convert.ToBoolean(grid7["tik7", i].Value) && vahedUsers[i] != null)
                    foreach (string user in vahedUsers[i].Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries))
                        Insert("CarReceptionVahed (receptionpk, fpCode, vahedPK, userPK)", pk, fpCode, grid7["pk7", i].Value, user);
            // Every entry of every unit and user is written with only its pk part: "7-15000"
            // stores service 7. The price and unit are not written here, and the description is
            // empty.
            foreach (System.Data.DataRow r in khedmatToUser.Rows)
                foreach (string entry in r["khedmatPK"].ToString().Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries))
                    Insert("CarKhadamatToReception (receptionPK, fpCode, userPK, khadamatPK, description)", pk, fpCode, r["userPK"], entry.Split('-')[0], string.Empty);
            for (int i = 0; i < grid11.Rows.Count; i++)
            {
                double price;
                // A price that does not parse is saved as 0.
                double.TryParse(Convert.ToString(grid11["price11", i].Value), out price);
                if (Convert.ToBoolean(grid11["tik11", i].Value))
                    Insert("CarFixReceptionKarshenasKhadamat (receptionPK, fpCode, khedmatPK, price)", pk, fpCode, grid11["pk11", i].Value, price);
            }

            // Both fields show the saved number and hold its key, which an edit save reads back
            // from rTextBox1.
            rTextBox1.Text = nTextBox1.Text = code;
            rTextBox1.Tag = nTextBox1.Tag = pk.ToString();
            status = "edit";
            Class1.SuccessMessage();
        }

        /// <summary>Inserts one row: "table (column, ...)" with the values in that order.</summary>
        private static void Insert(string tableColumns, params object[] values)
        {
            // Insert("T (a, b)", 1, 2) runs "insert into T (a, b) values (@v0, @v1)". The number
            // of values must match the number of columns listed.
            List<object> p = new List<object>();
            string names = string.Empty;
            for (int i = 0; i < values.Length; i++)
            {
                names += (i == 0 ? "" : ", ") + "@v" + i;
                p.Add("@v" + i);
                p.Add(values[i]);
            }
            DBManagement.MainAction.Execute("insert into " + tableColumns + " values (" + names + ")", PublicVars.publicConString, p.ToArray());
        }

        /// <summary>The key of the combo's chosen item, 0 when none is chosen.</summary>
        private static long Key(long[] keys, ComboBox combo)
        {
            // SelectedIndex -1 gives 0. Any other index reads the key kept at that position.
            return combo.SelectedIndex == -1 ? 0 : keys[combo.SelectedIndex];
        }

        /// <summary>The user a picker put in the label's Tag, 0 when none.</summary>
        private static long UserKey(Label label)
        {
            long user;
            // An empty or non-numeric Tag fails TryParse and returns 0.
            long.TryParse(Convert.ToString(label.Tag), out user);
            return user;
        }

        /// <summary>"hh:mm" or "hh:mm:ss" from the masked boxes, each part two digits ("00" when empty), as GetInfo splits it.</summary>
        private static string Time(params MaskedTextBox[] parts)
        {
            // Each part is padded to two digits: "7" and "5" give "07:05", and an empty box gives
            // "00". Three boxes give hh:mm:ss.
            string[] text = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                text[i] = parts[i].Text.Trim().PadLeft(2, '0');
            return string.Join(":", text);
        }
    }
}
