/*
 * Loads the lookup tables of a reception form from the database and runs its keyboard flow. Each
 * grid or combo refresh selects from one table filtered by PublicVars.fpCode and sorted by
 * description. The combo refreshes also store each row's pk in an array whose index matches the
 * combo's item index, so a selected position can later be turned back into a key. Focus handlers
 * paint the current field yellow and white again on leave, and KeyDown handlers move focus on
 * Enter along a fixed field order. F5 on several combos opens a modal definition dialog and then
 * reloads that combo, and a brand change in comboBox2 reloads comboBox3 through combo2PK, so
 * combo2_Refresh must have run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Data.OleDb;
using MainForm;
using System.Data;
using Public;
using CarFix.CarDossiers;
using Newtonsoft.Json;
using DBManagement = Public.DBManagement;
using System.IO;

namespace CarFix
{
    public partial class Reception : Form
    {
        /// <summary>
        /// Reloads grid1 from Carcheragh. The grid is cleared first, so a query with no rows leaves
        /// it empty rather than showing stale rows. Any exception, including one from the query, is
        /// caught and shown in a message box instead of reaching the caller.
        /// </summary>
        private void Grid1_Refresh()
        {
            try
            {
                ((System.Windows.Forms.DataGridView)(grid1)).Rows.Clear();

                DataTable dt = new DataTable();
                // PublicVars.fpCode is appended into the SQL text as it stands, so it must format
                // as a valid value in the where clause.
                dt = DBManagement.MainAction.PublicSelect("select * from Carcheragh where fpCode = " + PublicVars.fpCode + " order by description");
                if (dt.Rows.Count < 1)
                    return;

                ((System.Windows.Forms.DataGridView)(grid1)).Rows.Add(dt.Rows.Count);
                // Rows.Add(count) created that many blank rows above, so grid row i matches result
                // row i. The description goes to description1 and the pk to pk1, both as strings.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ((System.Windows.Forms.DataGridView)(grid1))["description1", i].Value = dt.Rows[i]["description"].ToString();
                    ((System.Windows.Forms.DataGridView)(grid1))["pk1", i].Value = dt.Rows[i]["pk"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same clear-then-fill load as Grid1_Refresh, applied to CarAyeneh and the description2
        /// and pk2 columns of grid2.
        /// </summary>
        private void Grid2_Refresh()
        {
            try
            {
                ((System.Windows.Forms.DataGridView)(grid2)).Rows.Clear();

                DataTable dt = new DataTable();
                dt = DBManagement.MainAction.PublicSelect("select * from CarAyeneh where fpCode = " + PublicVars.fpCode + " order by description");
                if (dt.Rows.Count < 1)
                    return;

                ((System.Windows.Forms.DataGridView)(grid2)).Rows.Add(dt.Rows.Count);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ((System.Windows.Forms.DataGridView)(grid2))["description2", i].Value = dt.Rows[i]["description"].ToString();
                    ((System.Windows.Forms.DataGridView)(grid2))["pk2", i].Value = dt.Rows[i]["pk"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same pattern for CarRoom into grid8. The column names carry the grid's number, so
        /// description8 and pk8 must exist on grid8 or the indexer throws, and the catch below
        /// turns that into a message.
        /// </summary>
        private void Grid8_Refresh()
        {
            try
            {
                ((System.Windows.Forms.DataGridView)(grid8)).Rows.Clear();

                DataTable dt = new DataTable();
                dt = DBManagement.MainAction.PublicSelect("select * from CarRoom where fpCode = " + PublicVars.fpCode + " order by description");
                if (dt.Rows.Count < 1)
                    return;

                ((System.Windows.Forms.DataGridView)(grid8)).Rows.Add(dt.Rows.Count);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ((System.Windows.Forms.DataGridView)(grid8))["description8", i].Value = dt.Rows[i]["description"].ToString();
                    ((System.Windows.Forms.DataGridView)(grid8))["pk8", i].Value = dt.Rows[i]["pk"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Loads CarBadaneh into grid3 the same way but without a try/catch, so a failing query or
        /// a missing column raises an exception to whoever called this method.
        /// </summary>
        private void Grid3_Refresh()
        {
            ((System.Windows.Forms.DataGridView)(grid3)).Rows.Clear();

            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from CarBadaneh where fpCode = " + PublicVars.fpCode + " order by description");
            if (dt.Rows.Count < 1)
                return;

            ((System.Windows.Forms.DataGridView)(grid3)).Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ((System.Windows.Forms.DataGridView)(grid3))["description3", i].Value = dt.Rows[i]["description"].ToString();
                ((System.Windows.Forms.DataGridView)(grid3))["pk3", i].Value = dt.Rows[i]["pk"].ToString();
            }
        }
        /// <summary>
        /// CarMotori into grid4, with the same clear-then-fill order and no exception handling of
        /// its own.
        /// </summary>
        private void Grid4_Refresh()
        {
            ((System.Windows.Forms.DataGridView)(grid4)).Rows.Clear();

            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from CarMotori where fpCode = " + PublicVars.fpCode + " order by description");
            if (dt.Rows.Count < 1)
                return;

            ((System.Windows.Forms.DataGridView)(grid4)).Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ((System.Windows.Forms.DataGridView)(grid4))["description4", i].Value = dt.Rows[i]["description"].ToString();
                ((System.Windows.Forms.DataGridView)(grid4))["pk4", i].Value = dt.Rows[i]["pk"].ToString();
            }
        }
        /// <summary>
        /// CarLastik into grid5. As with grids 3 and 4, errors propagate to the caller.
        /// </summary>
        private void Grid5_Refresh()
        {
            ((System.Windows.Forms.DataGridView)(grid5)).Rows.Clear();

            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from CarLastik where fpCode = " + PublicVars.fpCode + " order by description");
            if (dt.Rows.Count < 1)
                return;

            ((System.Windows.Forms.DataGridView)(grid5)).Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ((System.Windows.Forms.DataGridView)(grid5))["description5", i].Value = dt.Rows[i]["description"].ToString();
                ((System.Windows.Forms.DataGridView)(grid5))["pk5", i].Value = dt.Rows[i]["pk"].ToString();
            }
        }

        /// <summary>
        /// Fills comboBox4 from carClass and builds combo4PK in step with it: combo4PK[i] holds the
        /// pk of comboBox4.Items[i], because both come from row i of one ordered result. For
        /// example, rows (pk 12, "A") and (pk 5, "B") give Items A, B and combo4PK {12, 5}, so
        /// SelectedIndex 1 maps to key 5.
        /// </summary>
        private void combo4_Refresh()
        {
            comboBox4.Items.Clear();
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from carClass where fpCode = " + PublicVars.fpCode + " order by description");
            // With no rows nothing can be chosen, so the user is shown a notice and the form
            // closes. The return keeps the array from being sized to zero and the loop from
            // running.
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ، کلاس خودرو تعریف نشده است ، لطفا ابتدا کلاس خودرو را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }
            
            // The array is reallocated at the current row count on each call, so a reload after F5
            // can change its length without leaving old keys behind.
            combo4PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox4.Items.Add(dt.Rows[i]["description"].ToString());
                // Convert.ToInt64 throws if pk is DBNull or not numeric, which ends the load
                // partway through the rows.
                combo4PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }
        /// <summary>
        /// Same parallel fill for carTip into comboBox5 and combo5PK.
        /// </summary>
        private void combo5_Refresh()
        {
            comboBox5.Items.Clear();
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from carTip where fpCode = " + PublicVars.fpCode + " order by description");
            // Empty table: after the notice the form is disposed and closed, and the return stops
            // the method there.
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ، تیپ خودرو تعریف نشده است ، لطفا ابتدا تیپ خودرو را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
                this.Close();
                return;
            }
            combo5PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox5.Items.Add(dt.Rows[i]["description"].ToString());
                combo5PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }
        /// <summary>
        /// carColor into comboBox7, with combo7PK kept in step by index.
        /// </summary>
        private void combo7_Refresh()
        {

            comboBox7.Items.Clear();
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from carColor where fpCode = " + PublicVars.fpCode + " order by description");
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ، رنگ خودرو تعریف نشده است ، لطفا ابتدا رنگ خودرو را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
                this.Close();
                return;
            }

            combo7PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox7.Items.Add(dt.Rows[i]["description"].ToString());
                combo7PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }
        /// <summary>
        /// CarGuarantee into comboBox8. combo8PK[i] is the key for item i.
        /// </summary>
        private void combo8_Refresh()
        {
            comboBox8.Items.Clear();
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from CarGuarantee where fpCode = " + PublicVars.fpCode + " order by description");
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ، نوع گارانتی خودرو تعریف نشده است ، لطفا ابتدا نوع گارانتی خودرو را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
                this.Close();
                return;
            }
            
            combo8PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox8.Items.Add(dt.Rows[i]["description"].ToString());
                combo8PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }
        /// <summary>
        /// CarBimeh into comboBox9 in the same way.
        /// </summary>
        private void combo9_Refresh()
        {

            comboBox9.Items.Clear();
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from CarBimeh where fpCode = " + PublicVars.fpCode + " order by description");
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ، نوع بیمه خودرو تعریف نشده است ، لطفا ابتدا نوع بیمه خودرو را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
                this.Close();
                return;
            }
            
            combo9PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox9.Items.Add(dt.Rows[i]["description"].ToString());
                combo9PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }
        /// <summary>
        /// carbrand into comboBox2. combo3_Refresh reads combo2PK to find the selected brand's key,
        /// so it must be current before a brand is chosen.
        /// </summary>
        private void combo2_Refresh()
        {

            comboBox2.Items.Clear();
            DataTable dt = new DataTable();
            dt = DBManagement.MainAction.PublicSelect("select * from carbrand where fpCode = " + PublicVars.fpCode + " order by description");
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ،برند ها تعریف نشده است ، لطفا ابتدا برندها را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
                this.Close();
                return;
            }
            
            combo2PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox2.Items.Add(dt.Rows[i]["description"].ToString());
                combo2PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }
        /// <summary>
        /// Reloads comboBox3 with the models of the brand selected in comboBox2. It runs on every
        /// brand change and after the F5 model dialog.
        /// </summary>
        private void combo3_Refresh()
        {
            // No brand selected (index -1) means there is no key to look up, so the model list is
            // only emptied.
            if (comboBox2.SelectedIndex == -1)
            {
                comboBox3.Items.Clear();
                return;
            }
            comboBox3.Items.Clear();
            DataTable dt = new DataTable();
            // The selected index becomes a key through combo2PK. For example, index 2 with
            // combo2PK {4, 9, 15} gives brandPK = 15.
            dt = DBManagement.MainAction.PublicSelect("select * from carModel where brandPK = " + combo2PK[comboBox2.SelectedIndex] +" and fpCode = " + PublicVars.fpCode + " order by description");
            // A brand with no models shows a notice that names the selected brand, and then the
            // form closes.
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ، هیچ مدلی برای " + comboBox2.SelectedItem.ToString() + "  تعریف نشده است ، لطفا ابتدا مدلها را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
                this.Close();
                return;
            }
            
            combo3PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox3.Items.Add(dt.Rows[i]["description"].ToString());
                combo3PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
            // Preselects the first model, so comboBox3 has a selection after every load that got
            // this far. Items holds at least one entry here because the empty case returned above.
            comboBox3.SelectedIndex = 0;
        }

        /// <summary>
        /// Enter handlers paint the focused field yellow and the matching Leave handlers paint it
        /// white, so the field being edited stands out.
        /// </summary>
        private void maskedTextBox1_Enter(object sender, EventArgs e)
        {
            maskedTextBox1.BackColor = Color.Yellow;
        }

        private void maskedTextBox2_Enter(object sender, EventArgs e)
        {
            maskedTextBox2.BackColor = Color.Yellow;
        }

        private void maskedTextBox3_Enter(object sender, EventArgs e)
        {
            maskedTextBox3.BackColor = Color.Yellow;
        }

        private void textBox4_Enter(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.Yellow;
        }

        private void textBox5_Enter(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.Yellow;
        }

        private void textBox3_Enter(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Combo boxes also open their drop-down on entry so a value can be picked straight away
        /// with the keyboard. The matching Leave handler closes it again.
        /// </summary>
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.Yellow;
            comboBox1.DroppedDown = true;
        }

        private void comboBox2_Enter(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.Yellow;
            comboBox2.DroppedDown = true;
        }

        private void comboBox3_Enter(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.Yellow;
            comboBox3.DroppedDown = true;
        }

        private void comboBox4_Enter(object sender, EventArgs e)
        {
            comboBox4.BackColor = Color.Yellow;
            comboBox4.DroppedDown = true;
        }

        private void comboBox5_Enter(object sender, EventArgs e)
        {
            comboBox5.BackColor = Color.Yellow;
            comboBox5.DroppedDown = true;
        }

        private void textBox6_Enter(object sender, EventArgs e)
        {
            textBox6.BackColor = Color.Yellow;
        }

        private void textBox7_Enter(object sender, EventArgs e)
        {
            textBox7.BackColor = Color.Yellow;
        }

        private void comboBox7_Enter(object sender, EventArgs e)
        {
            comboBox7.BackColor = Color.Yellow;
            comboBox7.DroppedDown = true;
        }

        private void comboBox9_Enter(object sender, EventArgs e)
        {
            comboBox9.BackColor = Color.Yellow;
            comboBox9.DroppedDown = true;
        }

        private void comboBox8_Enter(object sender, EventArgs e)
        {
            comboBox8.BackColor = Color.Yellow;
            comboBox8.DroppedDown = true;
        }

        private void nTextBox6_Enter(object sender, EventArgs e)
        {
            nTextBox6.BackColor = Color.Yellow;
        }

        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.Yellow;
        }

        private void textBox8_Enter(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.Yellow;
        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.Yellow;
        }

        /// <summary>
        /// comboBox6 only changes color here. Its list is opened by nTextBox2's Enter-key handler
        /// instead.
        /// </summary>
        private void comboBox6_Enter(object sender, EventArgs e)
        {
            comboBox6.BackColor = Color.Yellow;
        }

        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.Yellow;
        }

        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.Yellow;
        }

        private void textBox9_Enter(object sender, EventArgs e)
        {
            textBox9.BackColor = Color.Yellow;
        }

        private void textBox10_Enter(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.Yellow;
        }

        private void textBox10_Leave(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.White;
        }

        private void textBox9_Leave(object sender, EventArgs e)
        {
            textBox9.BackColor = Color.White;
        }

        /// <summary>
        /// Closing the list on leave keeps an open drop-down from staying over other fields after
        /// focus has moved.
        /// </summary>
        private void comboBox9_Leave(object sender, EventArgs e)
        {
            comboBox9.BackColor = Color.White;
            comboBox9.DroppedDown = false;
        }

        private void comboBox8_Leave(object sender, EventArgs e)
        {
            comboBox8.BackColor = Color.White;
            comboBox8.DroppedDown = false;
        }

        private void comboBox7_Leave(object sender, EventArgs e)
        {
            comboBox7.BackColor = Color.White;
            comboBox7.DroppedDown = false;
        }

        private void nTextBox6_Leave(object sender, EventArgs e)
        {
            nTextBox6.BackColor = Color.White;
        }

        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.White;
        }

        private void textBox8_Leave(object sender, EventArgs e)
        {
            textBox8.BackColor = Color.White;
        }

        private void nTextBox4_Leave(object sender, EventArgs e)
        {
            nTextBox4.BackColor = Color.White;
        }

        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            nTextBox3.BackColor = Color.White;
        }

        private void comboBox6_Leave(object sender, EventArgs e)
        {
            comboBox6.BackColor = Color.White;
        }

        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            nTextBox2.BackColor = Color.White;
        }

        private void textBox7_Leave(object sender, EventArgs e)
        {
            textBox7.BackColor = Color.White;
        }

        /// <summary>
        /// Besides restoring the color, warns when the same shasiNo has already been recorded in
        /// carreception with today's date.
        /// </summary>
        private void textBox6_Leave(object sender, EventArgs e)
        {
            textBox6.BackColor = Color.White;

            //************  check shasi
            if (textBox6.Text != string.Empty)
            {
                DataTable dt = new DataTable();
                // Trim drops surrounding spaces, and each single quote is doubled so the value
                // stays one SQL string literal, e.g. AB'12 becomes 'AB''12'. pdate is compared as
                // text to Public.Class1.GetCurrentDate(), so only records stamped with today's
                // date match.
                dt = DBManagement.MainAction.PublicSelect("select pk,userPK from carreception where shasiNo = '" + textBox6.Text.Trim().Replace("'", "''") + "' and pdate = '" + Public.Class1.GetCurrentDate() + "'");
                // Only the first matching row's userPK is named. The message is only a notice, and
                // the entered value stays in the box.
                if (dt.Rows.Count > 0)
                    MessageBox.Show("این شماره شاسی امروز توسط " + Public.Class1.GetUserName(Convert.ToInt64(dt.Rows[0]["userPK"])) + " ثبت شده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        private void comboBox5_Leave(object sender, EventArgs e)
        {
            comboBox5.BackColor = Color.White;
            comboBox5.DroppedDown = false;
        }

        private void comboBox4_Leave(object sender, EventArgs e)
        {
            comboBox4.BackColor = Color.White;
            comboBox4.DroppedDown = false;
        }

        private void comboBox3_Leave(object sender, EventArgs e)
        {
            comboBox3.BackColor = Color.White;
            comboBox3.DroppedDown = false;
        }

        private void comboBox2_Leave(object sender, EventArgs e)
        {
            comboBox2.BackColor = Color.White;
            comboBox2.DroppedDown = false;
        }

        private void comboBox1_Leave(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.White;
            comboBox1.DroppedDown = false;
        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            textBox3.BackColor = Color.White;
        }

        private void textBox5_Leave(object sender, EventArgs e)
        {
            textBox5.BackColor = Color.White;
        }

        private void textBox4_Leave(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.White;
        }

        /// <summary>
        /// On leave, a single character is padded with a leading zero, e.g. 7 becomes 07. The
        /// length test runs on the untrimmed Text, so only a Text of exactly one character is
        /// changed.
        /// </summary>
        private void maskedTextBox1_Leave(object sender, EventArgs e)
        {
            maskedTextBox1.BackColor = Color.White;

            if (maskedTextBox1.Text.Length == 1)
                maskedTextBox1.Text = "0" + maskedTextBox1.Text.Trim();
        }

        /// <summary>
        /// Same one-character zero padding as maskedTextBox1_Leave.
        /// </summary>
        private void maskedTextBox2_Leave(object sender, EventArgs e)
        {
            maskedTextBox2.BackColor = Color.White;

            if (maskedTextBox2.Text.Length == 1)
                maskedTextBox2.Text = "0" + maskedTextBox2.Text.Trim();
        }

        /// <summary>
        /// Same padding again, for maskedTextBox3.
        /// </summary>
        private void maskedTextBox3_Leave(object sender, EventArgs e)
        {
            maskedTextBox3.BackColor = Color.White;

            if (maskedTextBox3.Text.Length == 1)
                maskedTextBox3.Text = "0" + maskedTextBox3.Text.Trim();
        }

        ///////////////////////////////////////// KeyDown

        private void maskedTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus along the form's entry order. Each KeyDown handler names its own
            // next field, so changing the order means editing these targets one by one.
            if (e.KeyCode == Keys.Enter)
                maskedTextBox2.Focus();
        }
        private void maskedTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                maskedTextBox3.Focus();
        }
        /// <summary>
        /// textBox2 leads to textBox4, and the chain goes on through textBox5 and textBox3 to
        /// comboBox1.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                textBox4.Focus();
        }
        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                textBox5.Focus();
        }
        private void textBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                textBox3.Focus();
        }
        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                comboBox1.Focus();
        }
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                comboBox2.Focus();

            // F5 opens the CarType dialog modally. ShowDialog returns only after that dialog
            // closes, so the reload below runs after any edits made there.
            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarType frm = new CarDossiers.CarType();
                frm.ShowDialog();
                combo1_Refresh();
            }
        }
        private void comboBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                comboBox3.Focus();

            // After the CarBrand dialog closes, the brand list and combo2PK are rebuilt together,
            // so indexes and keys match again.
            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarBrand frm = new CarDossiers.CarBrand();
                frm.ShowDialog();
                combo2_Refresh();
            }
        }
        private void comboBox3_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter after the model moves on to textBox1, which leaves the brand and model group.
            if (e.KeyCode == Keys.Enter)
                textBox1.Focus();

            // After the CarModel dialog, combo3_Refresh reloads the models for the brand still
            // selected in comboBox2.
            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarModel frm = new CarDossiers.CarModel();
                frm.ShowDialog();
                combo3_Refresh();
            }
        }
        private void comboBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                comboBox5.Focus();

            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarClass frm = new CarDossiers.CarClass();
                frm.ShowDialog();
                // If carClass is still empty after the dialog, combo4_Refresh closes this form.
                combo4_Refresh();
            }
        }
        private void comboBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                textBox6.Focus();

            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarTip frm = new CarDossiers.CarTip();
                frm.ShowDialog();
                combo5_Refresh();
            }
        }
        private void textBox6_KeyDown(object sender, KeyEventArgs e)
        {
            // Up steps back to comboBox5, and Enter moves on to textBox7.
            if (e.KeyCode == Keys.Up)
                comboBox5.Focus();
            if (e.KeyCode == Keys.Enter)
                textBox7.Focus();
        }
        private void textBox7_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Down both lead to comboBox7, and Up goes back to textBox6.
            if (e.KeyCode == Keys.Enter)
                comboBox7.Focus();
            if (e.KeyCode == Keys.Up)
                textBox6.Focus();
            if (e.KeyCode == Keys.Down)
                comboBox7.Focus();
        }
        private void comboBox7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                nTextBox2.Focus();

            // F5 edits carColor through the CarColor dialog and then rebuilds comboBox7 and
            // combo7PK.
            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarColor frm = new CarDossiers.CarColor();
                frm.ShowDialog();
                combo7_Refresh();
            }
        }
        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Focus moves to comboBox6 and its list is opened here, because comboBox6_Enter only
            // changes the color.
            if (e.KeyCode == Keys.Enter)
            {
                comboBox6.Focus();
                comboBox6.DroppedDown = true;
            }
        }
        private void comboBox6_KeyDown(object sender, KeyEventArgs e)
        {
            // From comboBox6 the chain goes on through nTextBox3, nTextBox4 and textBox8 to
            // nTextBox5.
            if (e.KeyCode == Keys.Enter)
                nTextBox3.Focus();
        }
        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                nTextBox4.Focus();
        }
        private void nTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                textBox8.Focus();
        }
        private void textBox8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                nTextBox5.Focus();
        }
        private void nTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Down both advance to nTextBox6, and Up returns to textBox8. The checks are
            // separate ifs, but a key code matches only one of them.
            if (e.KeyCode == Keys.Enter)
                nTextBox6.Focus();
            if (e.KeyCode == Keys.Down)
                nTextBox6.Focus();
            if (e.KeyCode == Keys.Up)
                textBox8.Focus();

            
        }
        private void nTextBox6_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Down goes to comboBox8, and Up goes back to nTextBox5.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Down)
                comboBox8.Focus();
            if(e.KeyCode == Keys.Up)
                nTextBox5.Focus();
        }

        private void comboBox8_KeyDown(object sender, KeyEventArgs e)
        {
            // comboBox8 hands focus to comboBox9. F5 edits CarGuarantee and then reloads the
            // guarantee list.
            if (e.KeyCode == Keys.Enter)
                comboBox9.Focus();

            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarGuarantee frm = new CarDossiers.CarGuarantee();
                frm.ShowDialog();
                combo8_Refresh();
            }
        }
        /// <summary>
        /// Every brand change, including a reset to -1, reloads the model list, so comboBox3 and
        /// combo3PK follow the selected brand.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            combo3_Refresh();
        }

        /// <summary>
        /// Selects the comboBox11 entry whose key equals custPK by a linear search of combo11PK,
        /// which must list keys in the same order as comboBox11.Items. If the combo has no items,
        /// nothing changes; with duplicate keys the first match wins.
        /// </summary>
        private void FindCustomer(long custPK)
        {
            if (comboBox11.Items.Count > 0)
            {
                // Clearing first means a search with no match leaves no customer selected, instead
                // of keeping the previous one.
                comboBox11.SelectedIndex = -1;

                for (int i = 0; i < combo11PK.Count; i++)
                    if (combo11PK[i] == custPK)
                    {
                        comboBox11.SelectedIndex = i;
                        break;
                    }
            }
        }
        private void ShowImage(int ind)
        {
            // Row ind of imageTbl must exist, and its image column must hold a byte array, or this
            // cast throws.
            MemoryStream ms = new MemoryStream((byte[])imageTbl.Rows[ind]["image"]);
            System.Drawing.Image src = System.Drawing.Image.FromStream(ms);
            // Image.FromStream needs its stream kept open for as long as the image lives, so the
            // picture is copied into a new Bitmap. That copy no longer depends on ms, which lets
            // both src and ms be disposed.
            System.Drawing.Image img = new Bitmap(src);
            src.Dispose();
            pictureBox1.Image = img;
            ms.Dispose();
        }
    }
}
