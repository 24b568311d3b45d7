/*
 * Runs a dialog that creates or edits one account record at one of seven levels: "group", "kol",
 * "moeen" and "tafsili1" to "tafsili4". The caller picks the action with mode ("new" or "edit")
 * and the level with hesabType, and passes parentPK and currentPK. When the form is shown, GetInfo
 * sets the caption and the parent label and fills the code box. In new mode the code comes from
 * the Public.Class1 max-number helpers; in edit mode the stored row is loaded and its code is kept
 * in firstCode. The save button checks the input against the database, calls the matching Create
 * or Edit method on Public.Class1, and then closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dossiers.Mali
{
    public partial class HesabMng : Form
    {
        /// <summary>
        /// The four arguments are only stored here. Nothing in InitializeComponent reads them. They
        /// are first used when the Shown event calls GetInfo, and again on each button click, so
        /// they decide everything the dialog later does.
        /// </summary>
        public HesabMng(string mode, string hesabType, long parentPK, long currentPK)
        {
            this.mode = mode;
            this.hesabType = hesabType;
            this.parentPK = parentPK;
            this.currentPK = currentPK;
            InitializeComponent();
        }
        /// <summary>
        /// Only "new" and "edit" are acted on. With any other value GetInfo leaves the controls at
        /// their designer defaults, and saving skips straight to Close.
        /// </summary>
        string mode;
        /// <summary>
        /// Compared by exact string against "group", "kol", "moeen" and "tafsili1" to "tafsili4".
        /// Each value picks the table that is queried and the Public.Class1 methods that are
        /// called. An unmatched value does nothing in any method here.
        /// </summary>
        string hesabType;
        /// <summary>
        /// The key of the record one level up. It is used for the parent label, for the moeen
        /// max-number lookup and duplicate check, and in the Create calls below the group level.
        /// The group level never reads it.
        /// </summary>
        long parentPK;
        /// <summary>
        /// The key of the record being edited. It is read only in edit mode, both to load the row
        /// and to pass to the Edit methods. In edit mode a value of 0 blocks saving.
        /// </summary>
        long currentPK;
        /// <summary>
        /// Left empty: loading happens in HesabMng_Shown through GetInfo, not here.
        /// </summary>
        private void HesabMng_Load(object sender, EventArgs e)
        {
        }

        private void HesabMng_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns user text into a number literal for the SQL strings below. The text is trimmed and
        /// parsed as a long, then printed back. Anything that does not parse, and null, becomes the
        /// literal NULL.
        /// </summary>
        static string CodeForQuery(string text)
        {
            long value;
            // long.TryParse with default settings accepts an optional sign and digits. Text that
            // is too large for a long fails here, so it also ends up as NULL.
            if (text != null && long.TryParse(text.Trim(), out value))
            {
                // Returning the parsed value rather than the raw text gives one form for each
                // number. For example, " 0105 " becomes "105", which is what lets the edit
                // branches compare it with firstCode.ToString().
                return value.ToString();
            }
            // In SQL, comparing a column with NULL matches no rows. So the duplicate queries built
            // with this value return an empty table instead of failing.
            return "NULL";
        }

        /// <summary>
        /// Backs the second button. It refills the code box using the same per-level helper that
        /// GetInfo uses in new mode. It does not read mode, so it also overwrites the code while
        /// editing.
        /// </summary>
        void GetMaxNumber()
        {
            // These are separate if statements, not else-if. Because the level strings differ, at
            // most one branch runs. If hesabType matches none of them, the box is left as it was.
            if (hesabType == "group")
            {
                // The group and kol levels share the generic maxNumber helper, which takes the
                // column name, the table name and the current fpCode.
                textBox1.Text = Public.Class1.maxNumber("code", "groups", Public.PublicVars.fpCode).ToString();
            }
            if (hesabType == "kol")
            {
                textBox1.Text = Public.Class1.maxNumber("code", "kol", Public.PublicVars.fpCode).ToString();
            }
            if (hesabType == "moeen")
            {
                // Only the moeen helper takes parentPK, so its number depends on the chosen kol.
                // The tafsili helpers below get only fpCode.
                textBox1.Text = Public.Class1.maxNumberMoeen(parentPK, Public.PublicVars.fpCode).ToString();
            }
            if (hesabType == "tafsili1")
            {
                textBox1.Text = Public.Class1.maxNumberTafsili1(Public.PublicVars.fpCode).ToString();
            }
            if (hesabType == "tafsili2")
            {
                textBox1.Text = Public.Class1.maxNumberTafsili2(Public.PublicVars.fpCode).ToString();
            }
            if (hesabType == "tafsili3")
            {
                textBox1.Text = Public.Class1.maxNumberTafsili3(Public.PublicVars.fpCode).ToString();
            }
            if (hesabType == "tafsili4")
            {
                textBox1.Text = Public.Class1.maxNumberTafsili4(Public.PublicVars.fpCode).ToString();
            }
        }
        /// <summary>
        /// The code the record had when it was loaded in edit mode. The save handler compares
        /// against it, so a record that keeps its own code is not reported as a duplicate of
        /// itself. It stays 0 in new mode and when the row is not found.
        /// </summary>
        long firstCode = 0;
        /// <summary>
        /// Prepares the form for the chosen mode and level. It sets the caption, the text of label1
        /// and label2, and the code box; in edit mode it also sets the name box. It runs once, from
        /// HesabMng_Shown.
        /// </summary>
        void GetInfo()
        {
            // Only the edit branch uses this object, to run its select statements.
            Public.DBManagement.MainAction mainAction = new Public.DBManagement.MainAction();
            // New mode shows no stored values. The code box gets the value from the level's
            // max-number helper, and the name box stays empty for the user to fill in.
            if (mode == "new")
            {
                // A group has no parent, so both parent labels are hidden and parentPK is not
                // read.
                if (hesabType == "group")
                {
                    label1.Visible = false;
                    label2.Visible = false;
                    Text = "ایجاد گروه حساب";
                    textBox1.Text = Public.Class1.maxNumber("code", "groups", Public.PublicVars.fpCode).ToString();
                }
                // For the level below group, label2 shows the name that GetGroupHesabName returns
                // for parentPK. From here down, each level shows its parent the same way.
                if (hesabType == "kol")
                {
                    label1.Visible = true;
                    label2.Visible = true;
                    label1.Text = "گروه حساب";
                    label2.Text = Public.Class1.GetGroupHesabName(parentPK, Public.PublicVars.fpCode);
                    Text = "ایجاد حساب کل";
                    textBox1.Text = Public.Class1.maxNumber("code", "kol", Public.PublicVars.fpCode).ToString();
                }
                // The moeen code comes from maxNumberMoeen with parentPK, the only level whose
                // proposed code depends on the parent key.
                if (hesabType == "moeen")
                {
                    label1.Visible = true;
                    label2.Visible = true;
                    label1.Text = "حساب کل";
                    label2.Text = Public.Class1.GetKolDescription(parentPK, Public.PublicVars.fpCode);
                    Text = "ایجاد حساب معین";
                    textBox1.Text = Public.Class1.maxNumberMoeen(parentPK, Public.PublicVars.fpCode).ToString();
                }
                // GetMoeenDescription is given an extra argument of 0, in both modes. The later
                // description helpers take only the key and fpCode.
                if (hesabType == "tafsili1")
                {
                    label1.Visible = true;
                    label2.Visible = true;
                    label1.Text = "حساب معین";
                    label2.Text = Public.Class1.GetMoeenDescription(parentPK, 0, Public.PublicVars.fpCode);
                    Text = "ایجاد حساب تفصیلی 1";
                    textBox1.Text = Public.Class1.maxNumberTafsili1(Public.PublicVars.fpCode).ToString();
                }
                // Each tafsili level shows the description of the level above it, from the
                // matching Get…Description helper called with parentPK.
                if (hesabType == "tafsili2")
                {
                    label1.Visible = true;
                    label2.Visible = true;
                    label1.Text = "حساب تفصیلی1";
                    label2.Text = Public.Class1.GetTafsili1Description(parentPK, Public.PublicVars.fpCode);
                    Text = "ایجاد حساب تفصیلی 2";
                    textBox1.Text = Public.Class1.maxNumberTafsili2(Public.PublicVars.fpCode).ToString();
                }
                if (hesabType == "tafsili3")
                {
                    label1.Visible = true;
                    label2.Visible = true;
                    label1.Text = "حساب تفصیلی2";
                    label2.Text = Public.Class1.GetTafsili2Description(parentPK, Public.PublicVars.fpCode);
                    Text = "ایجاد حساب تفصیلی 3";
                    textBox1.Text = Public.Class1.maxNumberTafsili3(Public.PublicVars.fpCode).ToString();
                }
                // This is the last level handled. It follows the same pattern, reading its parent
                // from the tafsili3 description helper.
                if (hesabType == "tafsili4")
                {
                    label1.Visible = true;
                    label2.Visible = true;
                    label1.Text = "حساب تفصیلی3";
                    label2.Text = Public.Class1.GetTafsili3Description(parentPK, Public.PublicVars.fpCode);
                    Text = "ایجاد حساب تفصیلی 4";
                    textBox1.Text = Public.Class1.maxNumberTafsili4(Public.PublicVars.fpCode).ToString();
                }

            }
            // Edit mode loads the record by its primary key, currentPK. It fills the code box, the
            // name box and firstCode from the first row returned.
            if (mode == "edit")
            {
                // This table is replaced by each branch's query result. It is only read inside the
                // branch that assigned it.
                DataTable dataTable1 = new DataTable();
                if (hesabType == "group")
                {
                    label1.Visible = false;
                    label2.Visible = false;
                    Text = "اصلاح گروه حساب";
                    // The key is added to the query text as a long, so the value can only be a
                    // number.
                    dataTable1 = mainAction.PublicSelectThread("select * from groups where pk = " + currentPK, Public.PublicVars.publicConString);
                    // If no row matches, for example when currentPK is 0, the code and name boxes
                    // stay empty and firstCode stays 0. Saving is then blocked by the currentPK
                    // check or the empty checks in buttonX1_Click.
                    if (dataTable1.Rows.Count > 0)
                    {
                        textBox1.Text = dataTable1.Rows[0]["code"].ToString();
                        // Convert.ToInt64 reads the stored code as a number. This keeps firstCode
                        // in the same canonical form that CodeForQuery produces for comparison.
                        firstCode = Convert.ToInt64(dataTable1.Rows[0]["code"]);
                        textBox2.Text = dataTable1.Rows[0]["name"].ToString();
                    }
                }
                // Unlike the group branch, the levels from here down do not set label visibility.
                // The labels keep their designer default, which is visible.
                if (hesabType == "kol")
                {

                    Text = "اصلاح حساب کل";
                    label1.Text = "گروه حساب";
                    label2.Text = Public.Class1.GetGroupHesabName(parentPK, Public.PublicVars.fpCode);
                    dataTable1 = mainAction.PublicSelectThread("select * from kol where pk = " + currentPK, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        textBox1.Text = dataTable1.Rows[0]["code"].ToString();
                        firstCode = Convert.ToInt64(dataTable1.Rows[0]["code"]);
                        textBox2.Text = dataTable1.Rows[0]["name"].ToString();
                    }
                }
                // The moeen row is loaded by pk alone. parentPK is used only for the kol
                // description shown in label2.
                if (hesabType == "moeen")
                {
                    Text = "اصلاح حساب معین";
                    label1.Text = "حساب کل";
                    label2.Text = Public.Class1.GetKolDescription(parentPK, Public.PublicVars.fpCode);
                    dataTable1 = mainAction.PublicSelectThread("select * from moeen where pk = " + currentPK, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        textBox1.Text = dataTable1.Rows[0]["code"].ToString();
                        firstCode = Convert.ToInt64(dataTable1.Rows[0]["code"]);
                        textBox2.Text = dataTable1.Rows[0]["name"].ToString();
                    }
                }
                // The tafsili1 branch uses the same extra 0 argument for GetMoeenDescription as
                // new mode does.
                if (hesabType == "tafsili1")
                {
                    Text = "اصلاح حساب تفصیلی 1";
                    label1.Text = "حساب معین";
                    label2.Text = Public.Class1.GetMoeenDescription(parentPK, 0, Public.PublicVars.fpCode);
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili1 where pk = " + currentPK, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        textBox1.Text = dataTable1.Rows[0]["code"].ToString();
                        firstCode = Convert.ToInt64(dataTable1.Rows[0]["code"]);
                        textBox2.Text = dataTable1.Rows[0]["name"].ToString();
                    }
                }
                // This branch and the next two repeat the same steps for the tafsili2, tafsili3
                // and tafsili4 tables, each showing its parent level's description.
                if (hesabType == "tafsili2")
                {
                    Text = "اصلاح حساب تفصیلی 2";
                    label1.Text = "حساب تفصیلی 1";
                    label2.Text = Public.Class1.GetTafsili1Description(parentPK, Public.PublicVars.fpCode);
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili2 where pk = " + currentPK, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        textBox1.Text = dataTable1.Rows[0]["code"].ToString();
                        firstCode = Convert.ToInt64(dataTable1.Rows[0]["code"]);
                        textBox2.Text = dataTable1.Rows[0]["name"].ToString();
                    }
                }
                if (hesabType == "tafsili3")
                {
                    Text = "اصلاح حساب تفصیلی 3";
                    label1.Text = "حساب تفصیلی 2";
                    label2.Text = Public.Class1.GetTafsili2Description(parentPK, Public.PublicVars.fpCode);
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili3 where pk = " + currentPK, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        textBox1.Text = dataTable1.Rows[0]["code"].ToString();
                        firstCode = Convert.ToInt64(dataTable1.Rows[0]["code"]);
                        textBox2.Text = dataTable1.Rows[0]["name"].ToString();
                    }
                }
                // This is the last edit branch. As with the others, the selected table depends
                // only on hesabType.
                if (hesabType == "tafsili4")
                {
                    Text = "اصلاح حساب تفصیلی 4";
                    label1.Text = "حساب تفصیلی 3";
                    label2.Text = Public.Class1.GetTafsili3Description(parentPK, Public.PublicVars.fpCode);
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili4 where pk = " + currentPK, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        textBox1.Text = dataTable1.Rows[0]["code"].ToString();
                        firstCode = Convert.ToInt64(dataTable1.Rows[0]["code"]);
                        textBox2.Text = dataTable1.Rows[0]["name"].ToString();
                    }
                }
            }

        }

        /// <summary>
        /// Loading is done in Shown rather than Load, so the form is already on screen while the
        /// database lookups run.
        /// </summary>
        private void HesabMng_Shown(object sender, EventArgs e)
        {
            // GetInfo must run first, because it fills the code box that is about to receive
            // focus.
            GetInfo();
            // Focus only works on a visible control, so the call is made here, after the form is
            // shown.
            textBox1.Focus();
        }

        /// <summary>
        /// The two boxes turn yellow while they have focus and white when they lose it. This marks
        /// which field is being typed in.
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.Yellow;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }

        /// <summary>
        /// White matches the default look the box is given back after the yellow highlight.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        /// <summary>
        /// Pressing Enter in the code box moves to the name box instead of doing anything else.
        /// Other keys are passed through unchanged.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox2.Focus();
            }
        }

        /// <summary>
        /// Pressing Enter in the name box moves focus to the save button. The user can then trigger
        /// buttonX1_Click from the keyboard.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonX1.Focus();
            }
        }

        /// <summary>
        /// Checks the input and saves it. The checks run in a fixed order, and each failure shows a
        /// message, focuses the field at fault where there is one, and returns without saving.
        /// Close at the end runs only when no check returned early.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            Public.DBManagement.MainAction mainAction = new Public.DBManagement.MainAction();
            DataTable dataTable1 = new DataTable();
            // A fresh Public.Class1 instance carries out the Create and Edit calls. The max-number
            // and description helpers used elsewhere are static.
            Public.Class1 cls = new Public.Class1();
            #region جدید
            // New mode inserts a record. The duplicate lookup comes first, then the empty-code,
            // zero-code and empty-name checks, and the Create call is last.
            if (mode == "new")
            {
                // For a group, the Create call gets only the code and the trimmed name; no parent
                // key is passed.
                if (hesabType == "group")
                {
                    // The query formats the code with CodeForQuery, so text that is not a number
                    // still produces a valid statement that finds no rows. The empty and zero
                    // checks after it then catch that text.
                    dataTable1 = mainAction.PublicSelectThread("select * from groups where code = " + CodeForQuery(textBox1.Text) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    // Any row with this code in the same fpCode counts as taken, whatever its
                    // name.
                    if (dataTable1.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    // This compares the untrimmed Text, so it catches only a box that is
                    // completely empty.
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    // Code 0 is refused even though it parses. For example, "0" would otherwise
                    // pass the duplicate check whenever no row has code 0.
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    // The name is checked before trimming. The trimmed value is the one passed to
                    // the Create call.
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    // The key returned by CreateHesabGroup is stored in the static field
                    // Derakhtvareh.retPK. Only the new-mode branches assign it; edit mode leaves
                    // it unchanged.
                    Derakhtvareh.retPK = cls.CreateHesabGroup(Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
                // The kol branch runs the same checks against the kol table. Its duplicate query
                // is limited by code and fpCode only, not by the parent group.
                if (hesabType == "kol")
                {
                    dataTable1 = mainAction.PublicSelectThread("select * from kol where code = " + CodeForQuery(textBox1.Text) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    // From this level on, parentPK is passed to the Create method along with the
                    // code and the trimmed name.
                    Derakhtvareh.retPK = cls.CreateHesabKol(Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim(), parentPK);
                }
                // The moeen branch differs from its neighbours only in how far the duplicate
                // search reaches.
                if (hesabType == "moeen")
                {
                    // The extra kolPK = parentPK condition limits uniqueness to the chosen kol.
                    // The same moeen code can therefore exist under different kol records in one
                    // fpCode.
                    dataTable1 = mainAction.PublicSelectThread("select * from moeen where code = " + CodeForQuery(textBox1.Text) + " and kolPK = " + parentPK + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    Derakhtvareh.retPK = cls.CreateHesabMoeen(Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim(), parentPK);
                }
                // The tafsili branches search the whole table for the fpCode, with no parent
                // condition. A tafsili code must therefore be unique at its level, whichever
                // parent was picked.
                if (hesabType == "tafsili1")
                {
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili1 where code = " + CodeForQuery(textBox1.Text) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    // parentPK is passed to CreateHesabTafsili1 even though the duplicate query
                    // above did not filter on it.
                    Derakhtvareh.retPK = cls.CreateHesabTafsili1(Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim(), parentPK);
                }
                // This repeats the tafsili1 steps against the tafsili2 table and
                // CreateHesabTafsili2.
                if (hesabType == "tafsili2")
                {
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili2 where code = " + CodeForQuery(textBox1.Text) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    Derakhtvareh.retPK = cls.CreateHesabTafsili2(Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim(), parentPK);
                }
                // This repeats the tafsili1 steps against the tafsili3 table and
                // CreateHesabTafsili3.
                if (hesabType == "tafsili3")
                {
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili3 where code = " + CodeForQuery(textBox1.Text) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    Derakhtvareh.retPK = cls.CreateHesabTafsili3(Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim(), parentPK);
                }
                // The last new-mode branch, against the tafsili4 table and CreateHesabTafsili4.
                if (hesabType == "tafsili4")
                {
                    dataTable1 = mainAction.PublicSelectThread("select * from tafsili4 where code = " + CodeForQuery(textBox1.Text) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                    if (dataTable1.Rows.Count > 0)
                    {
                        MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    Derakhtvareh.retPK = cls.CreateHesabTafsili4(Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim(), parentPK);
                }
            }
            #endregion
            #region اصلاح
            // Edit mode updates the row with key currentPK. The duplicate lookup runs only when
            // the code has changed, then the key check, then the code and name checks.
            if (mode == "edit")
            {
                // Unlike new mode, the duplicate lookup is wrapped in a comparison with firstCode.
                if (hesabType == "group")
                {
                    // This comparison comes before any empty check. An empty or non-numeric code
                    // becomes NULL through CodeForQuery, finds no row, and is then handled by the
                    // checks that follow.
                    if (CodeForQuery(textBox1.SimpleText) != firstCode.ToString())
                    {
                        dataTable1 = mainAction.PublicSelectThread("select * from groups where code = " + CodeForQuery(textBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        if (dataTable1.Rows.Count > 0)
                        {
                            MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            textBox1.Focus();
                            return;
                        }
                    }
                    // This is checked before any field check, and it sets no focus because no text
                    // box holds the key. It catches a dialog opened for edit with no record
                    // chosen.
                    if (currentPK == 0)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا گروه حساب را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام گروه حساب را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    // EditHesabGroup gets the key, the new code and the trimmed name. No parent
                    // key is passed, and none of the Edit calls below take one either.
                    cls.EditHesabGroup(currentPK, Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
                // The kol edit branch follows the same order as the group branch, with its own
                // table and messages.
                if (hesabType == "kol")
                {
                    // This is what lets a record keep its code. For example, if firstCode is 105
                    // and the box holds "0105", CodeForQuery returns "105", the strings are equal,
                    // and no lookup runs. If the box holds 106, kol is searched for code 106.
                    if (CodeForQuery(textBox1.SimpleText) != firstCode.ToString())
                    {
                        dataTable1 = mainAction.PublicSelectThread("select * from kol where code = " + CodeForQuery(textBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        if (dataTable1.Rows.Count > 0)
                        {
                            MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            textBox1.Focus();
                            return;
                        }
                    }
                    if (currentPK == 0)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا حساب کل را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام حساب کل را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    cls.EditHesabKol(currentPK, Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
                // The moeen edit branch has the same steps as the others, with a narrower
                // duplicate search.
                if (hesabType == "moeen")
                {
                    if (CodeForQuery(textBox1.SimpleText) != firstCode.ToString())
                    {
                        // As in new mode, uniqueness is checked only among moeen rows under the
                        // same kolPK, which here is parentPK. A changed code may match a row under
                        // another kol.
                        dataTable1 = mainAction.PublicSelectThread("select * from moeen where code = " + CodeForQuery(textBox1.SimpleText) + " and kolPK = " + parentPK + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        if (dataTable1.Rows.Count > 0)
                        {
                            MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            textBox1.Focus();
                            return;
                        }
                    }
                    if (currentPK == 0)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا حساب معین را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام حساب معین را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    cls.EditHesabMoeen(currentPK, Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
                // For tafsili1, the duplicate lookup covers every tafsili1 row in the fpCode, not
                // just the rows under one parent.
                if (hesabType == "tafsili1")
                {
                    if (CodeForQuery(textBox1.SimpleText) != firstCode.ToString())
                    {
                        dataTable1 = mainAction.PublicSelectThread("select * from tafsili1 where code = " + CodeForQuery(textBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        if (dataTable1.Rows.Count > 0)
                        {
                            MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            textBox1.Focus();
                            return;
                        }
                    }
                    if (currentPK == 0)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا حساب تفصیلی 1 را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام حساب تفصیلی 1 را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    cls.EditHesabTafsili1(currentPK, Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
                // This repeats the tafsili1 edit steps for the tafsili2 table and
                // EditHesabTafsili2.
                if (hesabType == "tafsili2")
                {
                    if (CodeForQuery(textBox1.SimpleText) != firstCode.ToString())
                    {
                        dataTable1 = mainAction.PublicSelectThread("select * from tafsili2 where code = " + CodeForQuery(textBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        if (dataTable1.Rows.Count > 0)
                        {
                            MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            textBox1.Focus();
                            return;
                        }
                    }
                    if (currentPK == 0)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا حساب تفصیلی 2 را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام حساب تفصیلی 2 را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    cls.EditHesabTafsili2(currentPK, Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
                // This repeats the tafsili1 edit steps for the tafsili3 table and
                // EditHesabTafsili3.
                if (hesabType == "tafsili3")
                {
                    if (CodeForQuery(textBox1.SimpleText) != firstCode.ToString())
                    {
                        dataTable1 = mainAction.PublicSelectThread("select * from tafsili3 where code = " + CodeForQuery(textBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        if (dataTable1.Rows.Count > 0)
                        {
                            MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            textBox1.Focus();
                            return;
                        }
                    }
                    if (currentPK == 0)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا حساب تفصیلی 3 را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام حساب تفصیلی 3 را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    cls.EditHesabTafsili3(currentPK, Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
                // The last edit branch, for the tafsili4 table and EditHesabTafsili4.
                if (hesabType == "tafsili4")
                {
                    if (CodeForQuery(textBox1.SimpleText) != firstCode.ToString())
                    {
                        dataTable1 = mainAction.PublicSelectThread("select * from tafsili4 where code = " + CodeForQuery(textBox1.SimpleText) + " and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                        if (dataTable1.Rows.Count > 0)
                        {
                            MessageBox.Show("کاربر گرامی ، این کد قبلا استفاده شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            textBox1.Focus();
                            return;
                        }
                    }
                    if (currentPK == 0)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا حساب تفصیلی 4 را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (textBox1.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox1.Text == "0")
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox1.Focus();
                        return;
                    }
                    if (textBox2.Text == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا نام حساب تفصیلی 4 را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBox2.Focus();
                        return;
                    }
                    // After this update, control falls through to Close. There is no message
                    // confirming the change.
                    cls.EditHesabTafsili4(currentPK, Convert.ToInt64(textBox1.SimpleText), textBox2.Text.Trim());
                }
            }
            #endregion
            // Reached after a successful Create or Edit. It is also reached when mode or hesabType
            // matched no branch, and then the form closes without writing anything.
            Close();
        }

        /// <summary>
        /// Lets the user restore the proposed code after changing it. The code box is refilled, and
        /// the name box is left untouched.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            // GetMaxNumber reads only hesabType and parentPK, so it gives the same value GetInfo
            // put in the box in new mode, unless the database has changed in between.
            GetMaxNumber();
        }
    }
}
