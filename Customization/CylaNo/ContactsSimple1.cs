/*
 * Shows a list of contact records from the database in grid1 and holds the input controls used to
 * enter a new contact. The Load handler checks access first, then fills grid1, the two group combo
 * boxes, the active-user grid, two lookup combos and a drop-down list, each from its own select
 * query. Most of these queries are limited to the current PublicVars.fpCode, but the city and
 * contactsAshnaee lists are not. Several loaders keep a long array of primary keys beside their
 * combo box, where index i of the array belongs to item i of the combo, so a selected index can be
 * turned into a key. Choosing a level-1 group reloads the level-2 groups that belong to it. The
 * new-contact button clears the entry fields, fills the account code boxes from the stored default
 * codes, and ticks the current user in grid2.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public.DBManagement;
using NumericTextBox;
using Public;
using Dossiers.Contacts;

namespace Customization.CylaNo
{
    public partial class ContactsSimple1 : Form
    {
        public ContactsSimple1()
        {
            // InitializeComponent creates and lays out the controls declared in the controls
            // region, so it has to run before any handler uses them.
            InitializeComponent();
        }

        #region simpleFunction

        /// <summary>
        /// Runs the given select and rebuilds grid1 from its rows, so the query must return the
        /// code, rabet, HAName, HAFamily, honame, variableVar and pk columns. Any exception,
        /// including a missing column, is shown in a message box and can leave grid1 only partly
        /// filled.
        /// </summary>
        private void list1_Refresh(string query)
        {
            try
            {
                DataTable dt = new DataTable();
                // The grid is cleared before the query runs, so an empty result leaves an empty
                // grid instead of the previous list.
                grid1.Rows.Clear();
                dt = MainAction.PublicSelect(query);
                if (dt.Rows.Count < 1)
                {
                    return;
                }
                // All rows are added in one call and then filled by index, so grid row i always
                // shows table row i.
                grid1.Rows.Add(dt.Rows.Count);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    grid1["code", i].Value = dt.Rows[i]["code"].ToString();
                    grid1["rabet", i].Value = dt.Rows[i]["rabet"].ToString();
                    // HAName, HAFamily and honame are joined with single spaces, and variableVar
                    // is appended with no separator. For example, values A, B, C and X give "A B
                    // CX".
                    grid1["name", i].Value = dt.Rows[i]["HAName"].ToString() + " " + dt.Rows[i]["HAFamily"] +
                        " " + dt.Rows[i]["honame"] + dt.Rows[i]["variableVar"];
                    // Convert.ToInt64 throws on a DBNull pk. The catch below then reports it and
                    // ends the fill at that row.
                    grid1["pk", i].Value = Convert.ToInt64(dt.Rows[i]["pk"]);
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Holds the keys of the comboBoxEx1 items in the same order, so
        /// combo1PK[comboBoxEx1.SelectedIndex] is the key of the chosen level-1 group.
        /// </summary>
        long[] combo1PK;
        /// <summary>
        /// Holds the keys of the comboBoxEx2 items in the same order as the items.
        /// </summary>
        long[] combo2PK;
        string firstName;

        /// <summary>
        /// Fills comboBoxEx1 with the current fpCode's level-1 groups sorted by name and rebuilds
        /// combo1PK to match. When no group exists, it shows an information message and opens
        /// Group1 as a modal dialog. It then returns without reloading, so the combo stays empty
        /// until this method runs again.
        /// </summary>
        private void combo1_Refresh()
        {
            try
            {
                DataTable dt = new DataTable();
                comboBoxEx1.Items.Clear();
                dt = MainAction.PublicSelect("select * from contactsGroups1 where fpCode = " + PublicVars.fpCode + " order by name");
                if (dt.Rows.Count < 1)
                {
                    MessageBox.Show("کاربر گرامی ، هیچ گروهی تعریف نشده است ، لطفا گروه سطح 1 را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Group1 F = new Group1();
                    F.ShowDialog();
                    return;
                }

                // This line is reached only when rows exist. On an empty result the previous array
                // stays in place.
                combo1PK = new long[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    comboBoxEx1.Items.Add(dt.Rows[i]["name"]);
                    combo1PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }

            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Loads the level-2 groups whose group1PK is the key of the selected level-1 item, limited
        /// to the current fpCode and sorted by name. Every exception is swallowed. For example,
        /// when comboBoxEx1.SelectedIndex is -1, combo1PK[-1] throws IndexOutOfRangeException, and
        /// comboBoxEx2 is simply left cleared.
        /// </summary>
        private void combo2_Refresh()
        {
            try
            {
                DataTable dt = new DataTable();
                comboBoxEx2.Items.Clear();
                // The key lookup is correct only while combo1PK lines up with comboBoxEx1's items
                // index by index.
                dt = MainAction.PublicSelect("select * from contactsGroups2 where group1PK = " + combo1PK[comboBoxEx1.SelectedIndex] + " and fpCode = " + PublicVars.fpCode + " order by name");
                if (dt.Rows.Count < 1)
                {
                    // With no child groups, comboBoxEx2 stays empty and combo2PK keeps its
                    // previous contents.
                    return;
                }

                combo2PK = new long[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    comboBoxEx2.Items.Add(dt.Rows[i]["name"]);
                    combo2PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }
                // Preselects the first level-2 group, so a level-1 group that has children always
                // leaves one chosen.
                comboBoxEx2.SelectedIndex = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills grid2 with the active users of the current fpCode, sorted by family and then name.
        /// It has no try/catch, so a query error reaches the caller's catch, which is the Load
        /// handler's. The rows are added without clearing existing ones first.
        /// </summary>
        private void grid2_Refesh()
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select name,family,pk from users where fpCode = " + PublicVars.fpCode + " and active = 1 order by family,name");
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("هیچ کاربری تعریف نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                // Close does not stop the method that called this one. When this runs during Load,
                // the remaining load steps after grid2_Refesh still execute.
                this.Close();
                return;
            }

            grid2.Rows.Add(dt.Rows.Count);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The family comes first, for example family B and name A show as "B A".
                grid2["name2", i].Value = dt.Rows[i]["family"].ToString() + " " + dt.Rows[i]["name"].ToString();
                // The raw pk value is kept here. toolStripButton1_Click later compares it as a
                // string with PublicVars.userPK.
                grid2["pk2", i].Value = dt.Rows[i]["pk"];
            }

        }

        /// <summary>
        /// Holds the keys of the comboBoxEx8 items in the same order as the items.
        /// </summary>
        long[] combo8PK;

        /// <summary>
        /// Loads the current fpCode's contactsVIP entries into comboBoxEx8 by name. It has no
        /// try/catch, so errors go to the Load handler's catch. On an empty result combo8PK keeps
        /// its previous array.
        /// </summary>
        private void Combo8_Refresh()
        {
            comboBoxEx8.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from contactsVIP where fpCode = " + PublicVars.fpCode + " order by name");
            if (dt.Rows.Count < 1)
            {
                comboBoxEx8.Items.Clear();
            }
            else
            {
                combo8PK = new long[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    comboBoxEx8.Items.Add(dt.Rows[i]["name"].ToString());
                    combo8PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }
            }
        }

        /// <summary>
        /// Holds the keys of the comboBoxEx9 city items in the same order as the items.
        /// </summary>
        long[] combo9PK;
        long SpareCounterA;
        long SpareCounterB;
        long SpareTotalOne;
        long SpareTotalTwo;
        long SpareTotalThree;
        long SpareTotalFour = 0;

        /// <summary>
        /// Loads every row of the city table without an fpCode filter, so every fpCode sees the
        /// same city list.
        /// </summary>
        private void Combo9_Refresh()
        {
            comboBoxEx9.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from city  order by name");
            if (dt.Rows.Count < 1)
            {
                comboBoxEx9.Items.Clear();
            }
            else
            {
                combo9PK = new long[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    comboBoxEx9.Items.Add(dt.Rows[i]["name"].ToString());
                    combo9PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }
            }
        }

        /// <summary>
        /// These fields are static, so one set of values is shared by every instance of this form
        /// and can be read from other classes through the class name.
        /// </summary>
        public static long kolPK = 0;
        public static long moeenPK = 0;
        public static long tafsili1PK = 0;
        public static long tafsili2PK = 0;
        public static long tafsili3PK = 0;
        public static long tafsili4PK = 0;

        /// <summary>
        /// Reads the carfixNobatdehi row whose pk is nobatDehiPK within the current fpCode. It
        /// copies that row's name, family, honame, mobile, nationalCode and eqtesadiCode into
        /// textBox1, textBox10, textBox11, textBox7, textBox4 and textBox5. When no row matches,
        /// these boxes keep their current text.
        /// </summary>
        private void GetInfoNobatDehi()
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from carfixNobatdehi where carfixNobatdehi.fpCode = " + PublicVars.fpCode + " and carfixNobatdehi.pk = " + nobatDehiPK);
            if (dt.Rows.Count > 0)
            {
                textBox1.Text = dt.Rows[0]["haname"].ToString();
                textBox10.Text = dt.Rows[0]["haFamily"].ToString();
                textBox11.Text = dt.Rows[0]["honame"].ToString();
                textBox7.Text = dt.Rows[0]["mobile"].ToString();
                textBox4.Text = dt.Rows[0]["nationalCode"].ToString();
                textBox5.Text = dt.Rows[0]["eqtesadiCode"].ToString();
            }
        }

        #endregion

        #region loadClass

        bool firstLine = false;

        /// <summary>
        /// The access check comes before any query. If it fails, the form closes and the handler
        /// returns, so nothing is loaded.
        /// </summary>
        private void ContactsSimple1_Load(object sender, EventArgs e)
        {
            if (!CommonHelpers.HasAccess("ContactsSimple1"))
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }

            // Appends the fp name and user name to the title. For example, title T, fpName F and
            // userName U give "T-F-U".
            this.Text += "-" + PublicVars.fpName + "-" + PublicVars.userName;
            try
            {
                // grid3 is used only by the CylaNo customization; elsewhere grid1 is made taller
                // to take its space.
                if (PublicVars.customizeName != "CylaNo")
                {
                    grid1.Height = 518;
                    grid3.Visible = false;
                }

                // tabItem6 is made visible only when lock level 7 or lock level 8 applies.
                // Otherwise it keeps its designer visibility.
                if (CommonHelpers.DetermineLockLevel(7) || CommonHelpers.DetermineLockLevel(8))
                {
                    tabItem6.Visible = true;
                }
                // Preselects the first entry of comboBoxEx4. This throws if the combo has no
                // items, and the catch below reports it and skips the remaining load steps.
                comboBoxEx4.SelectedIndex = 0;
                CommonHelpers.SetLanguageToPersian();
                // The main list is limited to the four contact type values customer, hazineh,
                // daramad and shoraka and to the current fpCode, sorted by family and then name.
                list1_Refresh("select * from contacts where (type ='customer' or type = 'hazineh' or type = 'daramad' or type = 'shoraka') and fpCode = " + PublicVars.fpCode + " order by HAFamily,HAName");
                // If no level-1 group exists, this opens the Group1 dialog in the middle of
                // loading.
                combo1_Refresh();
                grid2_Refesh();
                grid1.Focus();
                grid1.Select();
                Combo8_Refresh();
                Combo9_Refresh();
                Rad2_Refresh();
                // The form always opens on tabItem1, whatever tab the designer left selected.
                tabControl1.SelectedTab = tabControl1.Tabs["tabItem1"];
                DataTable dt = new DataTable();

                dt = MainAction.PublicSelect("select * from contactsDefCodes where fpCode = " + PublicVars.fpCode);

                // Under CylaNo the type box is fixed to its first item until a new contact is
                // started.
                if (PublicVars.customizeName == "CylaNo")
                {
                    comboBoxEx5.SelectedIndex = 0;
                    comboBoxEx5.Enabled = false;

                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Fills radDropDownList2 from contactsAshnaee without an fpCode filter. Each item carries
        /// its pk in Tag and its name in Text, so the key is read from the selected item itself and
        /// needs no separate array.
        /// </summary>
        private void Rad2_Refresh()
        {
            radDropDownList2.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from contactsAshnaee order by name");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Telerik.WinControls.UI.RadListDataItem a = new Telerik.WinControls.UI.RadListDataItem();
                    a.Tag = dt.Rows[i]["pk"];
                    a.Text = dt.Rows[i]["name"].ToString();
                    // A new Font is built for each item. If the named family is not installed,
                    // GDI+ substitutes a default family.
                    Font f = new Font("b traffic", 12, FontStyle.Bold);
                    a.Font = f;
                    radDropDownList2.Items.Add(a);
                }
            }
        }
        #endregion

        /// <summary>
        /// Any change of the level-1 selection reloads the level-2 list. This includes the change
        /// made in toolStripButton1_Click, as long as the index actually differs from before.
        /// </summary>
        private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            combo2_Refresh();
        }

        /// <summary>
        /// Reads the current fpCode's default account codes and uses only the first row. Each of
        /// the six code boxes gets the stored key in Tag and its code text from CommonHelpers.
        /// GetMaliCodesLastLevel then returns a level name, and that name chooses which box is
        /// overwritten with a number from a maxNumber helper. The mapping is kol to moeen, moeen to
        /// tafsili1, tafsili1 to tafsili2, tafsili2 to tafsili3, and both tafsili3 and tafsili4 to
        /// tafsili4. With no row, all the boxes are left unchanged.
        /// </summary>
        private void GetCustomerCodes()
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from contactsDefCodes where fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return;
            }
            kolTextBox.Tag = dt.Rows[0]["kol"];
            kolTextBox.Text = CommonHelpers.GetKolCode(Convert.ToInt64(dt.Rows[0]["kol"]),  PublicVars.fpCode);

            moeenTextBox.Tag = dt.Rows[0]["moeen"];
            moeenTextBox.Text = CommonHelpers.GetMoeenCode(Convert.ToInt64(dt.Rows[0]["moeen"]), PublicVars.fpCode);

            tafsili1TextBox.Tag = dt.Rows[0]["tafsili1"];
            tafsili1TextBox.Text = CommonHelpers.GetTafsili1Code(Convert.ToInt64(dt.Rows[0]["tafsili1"]), PublicVars.fpCode);

            tafsili2TextBox.Tag = dt.Rows[0]["tafsili2"];
            tafsili2TextBox.Text = CommonHelpers.GetTafsili2Code(Convert.ToInt64(dt.Rows[0]["tafsili2"]), PublicVars.fpCode);

            tafsili3TextBox.Tag = dt.Rows[0]["tafsili3"];
            tafsili3TextBox.Text = CommonHelpers.GetTafsili3Code(Convert.ToInt64(dt.Rows[0]["tafsili3"]),  PublicVars.fpCode);

            tafsili4TextBox.Tag = dt.Rows[0]["tafsili4"];
            tafsili4TextBox.Text = CommonHelpers.GetTafsili4Code(Convert.ToInt64(dt.Rows[0]["tafsili4"]), PublicVars.fpCode);

            // A DBNull in any of the six columns makes Convert.ToInt64 throw. Nothing here catches
            // it, so it reaches the caller's catch.
            string t = CommonHelpers.GetMaliCodesLastLevel(Convert.ToInt64(dt.Rows[0]["kol"]), Convert.ToInt64(dt.Rows[0]["moeen"]), Convert.ToInt64(dt.Rows[0]["tafsili1"]), Convert.ToInt64(dt.Rows[0]["tafsili2"]), Convert.ToInt64(dt.Rows[0]["tafsili3"]), Convert.ToInt64(dt.Rows[0]["tafsili4"]));
            if (t == "tafsili4")
            {
                long tafsili4 = CommonHelpers.maxNumberTafsili4(PublicVars.fpCode);
                tafsili4TextBox.Text = tafsili4.ToString();
            }
            // The "tafsili3" case writes to the tafsili4 box, the same box as the "tafsili4" case.
            if (t == "tafsili3")
            {
                long tafsili4 = CommonHelpers.maxNumberTafsili4(PublicVars.fpCode);
                tafsili4TextBox.Text = tafsili4.ToString();
            }
            if (t == "tafsili2")
            {

                long tafsili3 = CommonHelpers.maxNumberTafsili3(PublicVars.fpCode);
                tafsili3TextBox.Text = tafsili3.ToString();
            }
            if (t == "tafsili1")
            {
                long tafsili2 = CommonHelpers.maxNumberTafsili2(PublicVars.fpCode);
                tafsili2TextBox.Text = tafsili2.ToString();
            }
            if (t == "moeen")
            {

                long tafsili1 = CommonHelpers.maxNumberTafsili1(PublicVars.fpCode);
                tafsili1TextBox.Text = tafsili1.ToString();
            }
            // Only the moeen helper also takes the kol key, so the moeen number it returns depends
            // on the default kol.
            if (t == "kol")
            {
                long moeen = CommonHelpers.maxNumberMoeen(Convert.ToInt64(dt.Rows[0]["kol"]),PublicVars.fpCode);
                moeenTextBox.Text = moeen.ToString();
            }


        }

        /// <summary>
        /// Set to "new" when a new contact is started by toolStripButton1_Click.
        /// </summary>
        string status ="";
        string firstCode ="";
        long firstMahiat = 0;

        /// <summary>
        /// Starts a new contact, which needs at least one level-1 group. Without one, it shows a
        /// message, fires groups1Btn's click and returns with status unchanged. Otherwise it marks
        /// status "new", fills the default codes, takes a new number from publicCode1 and disables
        /// grid1. It then clears the entry fields and ticks the current user in grid2. Any
        /// exception is shown in a message box, and the fields stay in whatever state the run
        /// reached.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                if (comboBoxEx1.Items.Count < 1)
                {
                    MessageBox.Show("کاربر گرامی ، لطفا گروه 1 و گروه 2 را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    groups1Btn.PerformClick();
                    return;
                }
                status = "new";
                comboBoxEx5.Enabled = true;
                // The code boxes are filled before the clearing below. They are not in that list,
                // so they keep the values written here.
                GetCustomerCodes();
                publicCode1.setNewNumber();
                // grid1 is disabled so the list selection cannot change while a new contact is
                // being entered.
                grid1.Enabled = false;
                comboBoxEx2.Text = "";
                buttonX2.Visible = true;
                textBox1.Text = "";
                textBox10.Text = "";
                textBox11.Text = "";
                textBox7.Text = "";
                textBox13.Text = "";
                textBox5.Text = "";
                textBox14.Text = "";
                textBox4.Text = "";
                textBox3.Text = "";
                textBox8.Text = "";
                textBox12.Text = "";
                textBox2.Text = "";
                comboBoxEx8.SelectedIndex = -1;
                comboBoxEx9.SelectedIndex = -1;
                checkBox1.Checked = false;
                radDropDownList2.SelectedIndex = -1;
                richTextBox1.Text = "";
                
                // PerformClick runs toolStripButton16's Click handler at this point, before the
                // current user is ticked below.
                toolStripButton16.PerformClick();
                for (int i = 0; i < grid2.Rows.Count; i++)
                {
                    // The values are compared as strings, so a stored pk of 5 matches a userPK of
                    // 5 whatever their numeric types. A null cell value throws here and ends the
                    // method in the catch.
                    if (grid2["pk2", i].Value.ToString() == PublicVars.userPK.ToString())
                    {
                        grid2["tik2", i].Value = true;
                    }
                }
                // comboBoxEx5 was enabled above, and the first type is now preselected for the new
                // contact.
                comboBoxEx5.SelectedIndex = 0;
                nTextBox1.Text = "0.0";
                // Setting index 0 raises SelectedIndexChanged only if the index was different,
                // which then reloads the level-2 groups for the first level-1 group.
                comboBoxEx1.SelectedIndex = 0;
                comboBoxEx1.Focus();
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }


        /// <summary>
        /// Entering highlights the combo and opens its list. The matching Leave handler turns the
        /// background back to white.
        /// </summary>
        private void comboBoxEx1_Enter(object sender, EventArgs e)
        {
            comboBoxEx1.BackColor = Color.Yellow;
            comboBoxEx1.DroppedDown = true;
        }

        /// <summary>
        /// Works the same way for comboBoxEx2, whose Leave handler also restores white.
        /// </summary>
        private void comboBoxEx2_Enter(object sender, EventArgs e)
        {
            comboBoxEx2.BackColor = Color.Yellow;
            comboBoxEx2.DroppedDown = true;
        }


        /// <summary>
        /// Highlights textBox1 while it has focus. textBox1_Leave turns it back to white.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
        }


        bool isBusyPosting = false;
        bool codeChanges = false;
        int selectedRow = 0;
        long oldKolPK = 0;
        long oldMoeenPK = 0;
        long oldTafsili1PK = 0;
        long oldTafsili2PK = 0;
        long oldTafsili3PK = 0;
        long oldTafsili4PK = 0;
        long oldKolCode = 0;
        long oldMoeenCode = 0;
        long oldTafsili1Code = 0;
        long oldTafsili2Code = 0;
        long oldTafsili3Code = 0;
        long oldTafsili4Code = 0;
        string oldName = "";
        long oldCode = 0;


        private void comboBoxEx1_Leave(object sender, EventArgs e)
        {
            comboBoxEx1.BackColor = Color.White;
        }

        private void comboBoxEx2_Leave(object sender, EventArgs e)
        {
            comboBoxEx2.BackColor = Color.White;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Return or Left in this list moves focus to comboBoxEx1, which starts the keyboard entry
        /// chain.
        /// </summary>
        private void checkedListBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Left)
            {
                comboBoxEx1.Focus();
            }
        }

        /// <summary>
        /// Return moves focus in a chain: comboBoxEx1 to comboBoxEx2, and then, through the next
        /// handler, to radDropDownList1.
        /// </summary>
        private void comboBoxEx1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                comboBoxEx2.Focus();
            }
        }

        private void comboBoxEx2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                radDropDownList1.Focus();
            }
        }

        /// <summary>
        /// Up goes back to comboBoxEx2, while Return or Down moves on to textBox10.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                comboBoxEx2.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                textBox10.Focus();
            }
        }

        /// <summary>
        /// Up goes back to textBox11, while Return or Down moves on to textBox12.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                textBox11.Focus();
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                textBox12.Focus();
            }
        }

        /// <summary>
        /// Checks whether contactsDefCodes has any row at all, with no fpCode filter, unlike
        /// GetCustomerCodes. When the table is empty, it shows a message and opens CodesSelect as a
        /// modal dialog. Otherwise it does nothing. Errors are shown in a message box.
        /// </summary>
        private void CreateMaliCodes()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = MainAction.PublicSelect("select * from contactsDefCodes");
                if (dt.Rows.Count < 1)
                {
                    MessageBox.Show("کاربر گرامی ، با تعریف کد های ثابت می توانید راحت تر اشخاص تعریف کنید و هر بار از شما درخواست کد نخواهد شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    CodesSelect codes = new CodesSelect();
                    codes.ShowDialog();
                    return;
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        #region controls

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx2;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label5;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton6;
        private System.Windows.Forms.ToolStripSeparator toolStripButton8;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton7;
        private System.Windows.Forms.ToolStripMenuItem groups1Btn;
        private System.Windows.Forms.ToolStripMenuItem groups2Btn;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx4;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private System.Windows.Forms.Label label16;
        private NTextBox nTextBox1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label24;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx5;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private System.Windows.Forms.ToolStripSeparator toolStripButton10;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lTafsili4;
        private System.Windows.Forms.Label lTafsili3;
        private System.Windows.Forms.Label lTafsili2;
        private System.Windows.Forms.Label lTafsili1;
        private System.Windows.Forms.Label lMoeen;
        private System.Windows.Forms.Label lKol;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MaskedTextBox tafsili4TextBox;
        private System.Windows.Forms.MaskedTextBox tafsili3TextBox;
        private System.Windows.Forms.MaskedTextBox tafsili2TextBox;
        private System.Windows.Forms.MaskedTextBox tafsili1TextBox;
        private System.Windows.Forms.MaskedTextBox moeenTextBox;
        private System.Windows.Forms.MaskedTextBox kolTextBox;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox12;
        private System.Windows.Forms.Label label26;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid2;
        /// <summary>
        /// These column fields carry the names tik2, name2 and pk2 that grid2 is indexed by in
        /// grid2_Refesh and toolStripButton1_Click.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik2;
        private System.Windows.Forms.DataGridViewTextBoxColumn name2;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk2;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private DevComponents.Editors.ComboItem comboItem6;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem eToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem مشاهدهتاریخچهToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Label label29;
        /// <summary>
        /// grid3 is hidden by the Load handler unless customizeName is CylaNo, and grid1 is then
        /// made taller in its place.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn rabet;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private WindowsFormsControlLibrary1.SoorathesabAshkhas soorathesabAshkhas1;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem tabItem5;
        private WindowsFormsControlLibrary1.CustomerHistory customerHistory1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton19;
        private System.Windows.Forms.Label label30;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private DevComponents.DotNetBar.TabItem tabItem6;
        private WindowsFormsControlLibrary1.NazarSanji1 nazarSanji11;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        /// <summary>
        /// publicCode1.setNewNumber is called each time a new contact is started.
        /// </summary>
        private WindowsFormsControlLibrary1.PublicCode publicCode1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel8;
        private DevComponents.DotNetBar.TabItem tabItem8;
        private WindowsFormsControlLibrary1.CallerIDForContact callerIDForContact1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid4;
        private System.Windows.Forms.DataGridViewTextBoxColumn name4;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk4;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid5;
        private System.Windows.Forms.DataGridViewTextBoxColumn name5;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk5;
        private System.Windows.Forms.DataGridViewTextBoxColumn code3;
        private System.Windows.Forms.DataGridViewTextBoxColumn name3;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk3;
        private DevComponents.DotNetBar.ButtonX buttonX15;
        private DevComponents.DotNetBar.ButtonX buttonX14;
        private Telerik.WinControls.UI.RadDropDownList radDropDownList2;
        private System.Windows.Forms.Label label148;
        private System.Windows.Forms.TextBox textBox2;
        private DevComponents.DotNetBar.ButtonX buttonX13;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx9;
        private DevComponents.Editors.ComboItem comboItem41;
        private DevComponents.Editors.ComboItem comboItem42;
        private System.Windows.Forms.Label label147;
        private System.Windows.Forms.Label label146;
        private DevComponents.DotNetBar.ButtonX buttonX12;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx8;
        private DevComponents.Editors.ComboItem comboItem39;
        private DevComponents.Editors.ComboItem comboItem40;
        private System.Windows.Forms.Label label144;
        private System.Windows.Forms.CheckBox checkBox1;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid6;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private System.Windows.Forms.DataGridViewTextBoxColumn number6;
        private System.Windows.Forms.DataGridViewTextBoxColumn date6;
        private System.Windows.Forms.DataGridViewTextBoxColumn project6;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk6;
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
