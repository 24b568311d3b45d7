/*
 * Drives the chain of code boxes on the ContactsSimple1 form (kol, moeen, then tafsili1 to
 * tafsili4), along with focus moves, highlight colours and a few grid and toolbar actions. Each
 * TextChanged handler looks up the typed code for the current fpCode. If it finds a row, it shows
 * the name in the box's label, stores the row pk in the box's Tag and colours the text green; if
 * not, it clears the Tag and colours the text red. Every lookup below kol is filtered by the Tag
 * of the box before it, so the chain only resolves when it is filled in order from kol down to
 * tafsili4. On Enter, most KeyDown handlers open a selection dialog when the box is empty, zero or
 * unresolved, and then move focus to the next box. Every typed code passes through SqlCode before
 * it is placed in query text, and every TextChanged handler sets the shared codeChanges flag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using Excel = Microsoft.Office.Interop.Excel;
using Public;
using Public.DBManagement;
using System.Drawing.Printing;
using System.Drawing;
using Reports;

namespace Dossiers.Contacts
{
    public partial class ContactsSimple1: Form
    {
        /// <summary>
        /// Turns a typed code into text for a SQL literal. It returns the trimmed value when the
        /// value parses as a long under the invariant culture (a sign and surrounding spaces are
        /// allowed), and the word NULL otherwise. For example, " 42 " gives "42", while "4.2",
        /// "12a", an empty string, null or a twenty-digit number give "NULL". Under standard SQL
        /// comparison rules "code = NULL" matches no row, so those lookups come back empty instead
        /// of failing.
        /// </summary>
        private static string SqlCode(string value)
        {
            long number;
            if (value != null && long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                // Trimmed so that the spaces NumberStyles.Integer accepted are not copied into the
                // query text.
                return value.Trim();
            }
            return "NULL";
        }

        /// <summary>
        /// Enter handler for the moeen box. It decides whether to open MoeenSelect, passing the kol
        /// pk held in kolTextBox.Tag, and then moves focus. The dialog opens when the box is empty,
        /// holds zero, or holds a code with no moeen row under that kol pk for the current fpCode.
        /// </summary>
        void moeenTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (moeenTextBox.Text == string.Empty)
                    {
                        // When the kol box is unresolved, its Tag is empty or null and this
                        // conversion throws. The catch below then shows the message, and focus
                        // still moves afterwards.
                        MoeenSelect moeenSelect = new MoeenSelect("ContactsSimple1",Convert.ToInt64(kolTextBox.Tag.ToString()));
                        moeenSelect.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(moeenTextBox.Text.Trim()) == 0)
                        {
                            MoeenSelect moeenSelect = new MoeenSelect("ContactsSimple1", Convert.ToInt64(kolTextBox.Tag));
                            moeenSelect.ShowDialog();
                        }
                        else
                        {
                            DataTable dt = new DataTable();
                            // Checks the code under the resolved kol pk. A code such as "1.5"
                            // parses as a double above but becomes NULL in SqlCode, so it finds no
                            // row and opens the dialog too.
                            dt = MainAction.PublicSelect("select code from moeen where code = " + SqlCode(moeenTextBox.Text) +" and kolpk = "+ kolTextBox.Tag +" and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                MoeenSelect moeenSelect = new MoeenSelect("ContactsSimple1", Convert.ToInt64(kolTextBox.Tag));
                                moeenSelect.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // Sits after the try/catch so that navigation happens even when a conversion or lookup
            // failed, and only after any dialog has closed. Enter or Down goes to tafsili1, and Up
            // goes back to kol.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                tafsili1TextBox.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                kolTextBox.Focus();
            }
        }
        /// <summary>
        /// Follows the moeen pattern one level down, but validates tafsili1 in two steps. First it
        /// checks that the code exists for the fpCode, then that a tafsili1Related row links that
        /// code's pk to the moeen pk in moeenTextBox.Tag. A miss at either step opens
        /// Tafsili1Select with that moeen pk.
        /// </summary>
        void tafsili1TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili1TextBox.Text == string.Empty)
                    {
                        Tafsili1Select tafsili1Select = new Tafsili1Select("ContactsSimple1",Convert.ToInt64(moeenTextBox.Tag.ToString()));
                        tafsili1Select.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili1TextBox.Text.Trim()) == 0)
                        {
                            Tafsili1Select tafsili1Select = new Tafsili1Select("ContactsSimple1",Convert.ToInt64(moeenTextBox.Tag));
                            tafsili1Select.ShowDialog();
                        }
                        else
                        {
                            DataTable dt = new DataTable();
                            // This lookup is not filtered by moeen. The link to the moeen is
                            // checked separately below, using the pk found here.
                            dt = MainAction.PublicSelect("select pk,code from tafsili1 where code = " + SqlCode(tafsili1TextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Tafsili1Select tafsili1Select = new Tafsili1Select("ContactsSimple1",Convert.ToInt64(moeenTextBox.Tag));
                                tafsili1Select.ShowDialog();
                            }
                            else
                            {
                                DataTable dtRelated = new DataTable();
                                // Reads "PK" although the query selected "pk". DataRow lookup by
                                // name falls back to a case-insensitive match, so the same column
                                // is found. When several tafsili1 rows share the code, only the
                                // first row's pk is checked for a link.
                                dtRelated = MainAction.PublicSelect("select * from tafsili1Related where fpCode = " + PublicVars.fpCode + " and moeenPK = " + moeenTextBox.Tag + " and tafsili1PK = " + dt.Rows[0]["PK"]);
                                if (dtRelated.Rows.Count < 1)
                                {
                                    Tafsili1Select tafsili1Select = new Tafsili1Select("ContactsSimple1",Convert.ToInt64(moeenTextBox.Tag));
                                    tafsili1Select.ShowDialog();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // Enter or Down moves on to tafsili2; Up returns to moeen.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                tafsili2TextBox.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                moeenTextBox.Focus();
            }
        }
        /// <summary>
        /// Mirrors the tafsili1 handler for tafsili2. The parent pk comes from tafsili1TextBox.Tag,
        /// and the link is read from tafsili2Related.
        /// </summary>
        void tafsili2TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili2TextBox.Text == string.Empty)
                    {
                        Tafsili2Select tafsili2Select = new Tafsili2Select("ContactsSimple1",Convert.ToInt64(tafsili1TextBox.Tag.ToString()));
                        tafsili2Select.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili2TextBox.Text.Trim()) == 0)
                        {
                            Tafsili2Select tafsili2Select = new Tafsili2Select("ContactsSimple1",Convert.ToInt64(tafsili1TextBox.Tag));
                            tafsili2Select.ShowDialog();
                        }
                        else
                        {
                            DataTable dt = new DataTable();
                            dt = MainAction.PublicSelect("select pk,code from tafsili2 where code = " + SqlCode(tafsili2TextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Tafsili2Select tafsili2Select = new Tafsili2Select("ContactsSimple1",Convert.ToInt64(tafsili1TextBox.Tag));
                                tafsili2Select.ShowDialog();
                            }
                            else
                            {
                                DataTable dtRelated = new DataTable();
                                // Only a pair present in tafsili2Related counts as valid. A
                                // tafsili2 code that exists but is linked only to other tafsili1
                                // rows still opens the dialog.
                                dtRelated = MainAction.PublicSelect("select * from tafsili2Related where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + tafsili1TextBox.Tag + " and tafsili2PK = " + dt.Rows[0]["PK"]);
                                if (dtRelated.Rows.Count < 1)
                                {
                                    Tafsili2Select tafsili2Select = new Tafsili2Select("ContactsSimple1",Convert.ToInt64(tafsili1TextBox.Tag));
                                    tafsili2Select.ShowDialog();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // Enter or Down moves on to tafsili3; Up returns to tafsili1.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                tafsili3TextBox.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                tafsili1TextBox.Focus();
            }
        }
        /// <summary>
        /// Mirrors the tafsili2 handler for tafsili3. The parent pk comes from tafsili2TextBox.Tag,
        /// and the link is read from tafsili3Related.
        /// </summary>
        void tafsili3TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili3TextBox.Text == string.Empty)
                    {
                        Tafsili3Select tafsili3Select = new Tafsili3Select("ContactsSimple1",Convert.ToInt64(tafsili2TextBox.Tag.ToString()));
                        tafsili3Select.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili3TextBox.Text.Trim()) == 0)
                        {
                            Tafsili3Select tafsili3Select = new Tafsili3Select("ContactsSimple1",Convert.ToInt64(tafsili2TextBox.Tag));
                            tafsili3Select.ShowDialog();
                        }
                        else
                        {
                            DataTable dt = new DataTable();
                            dt = MainAction.PublicSelect("select pk,code from tafsili3 where code = " + SqlCode(tafsili3TextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Tafsili3Select tafsili3Select = new Tafsili3Select("ContactsSimple1",Convert.ToInt64(tafsili2TextBox.Tag));
                                tafsili3Select.ShowDialog();
                            }
                            else
                            {
                                DataTable dtRelated = new DataTable();
                                // For example, with tafsili2 Tag "8" and a found tafsili3 pk of
                                // 15, the code is accepted only if tafsili3Related has a row with
                                // tafsili2PK 8 and tafsili3PK 15 for the fpCode.
                                dtRelated = MainAction.PublicSelect("select * from tafsili3Related where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + tafsili2TextBox.Tag + " and tafsili3PK = " + dt.Rows[0]["PK"]);
                                if (dtRelated.Rows.Count < 1)
                                {
                                    Tafsili3Select tafsili3Select = new Tafsili3Select("ContactsSimple1",Convert.ToInt64(tafsili2TextBox.Tag));
                                    tafsili3Select.ShowDialog();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // Enter or Down moves on to tafsili4; Up returns to tafsili2.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                tafsili4TextBox.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                tafsili2TextBox.Focus();
            }
        }
        /// <summary>
        /// The last box in the chain is validated the same way, against tafsili3TextBox.Tag and
        /// tafsili4Related. Here only Up moves focus (back to tafsili3); Enter and Down leave focus
        /// on this box.
        /// </summary>
        void tafsili4TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili4TextBox.Text == string.Empty)
                    {
                        Tafsili4Select tafsili4Select = new Tafsili4Select("ContactsSimple1",Convert.ToInt64(tafsili3TextBox.Tag.ToString()));
                        tafsili4Select.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili4TextBox.Text.Trim()) == 0)
                        {
                            Tafsili4Select tafsili4Select = new Tafsili4Select("ContactsSimple1",Convert.ToInt64(tafsili3TextBox.Tag));
                            tafsili4Select.ShowDialog();
                        }
                        else
                        {
                            DataTable dt = new DataTable();
                            dt = MainAction.PublicSelect("select pk,code from tafsili4 where code = " + SqlCode(tafsili4TextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Tafsili4Select tafsili4Select = new Tafsili4Select("ContactsSimple1",Convert.ToInt64(tafsili3TextBox.Tag));
                                tafsili4Select.ShowDialog();
                            }
                            else
                            {
                                DataTable dtRelated = new DataTable();
                                dtRelated = MainAction.PublicSelect("select * from tafsili4Related where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + tafsili3TextBox.Tag + " and tafsili4PK = " + dt.Rows[0]["PK"]);
                                if (dtRelated.Rows.Count < 1)
                                {
                                    Tafsili4Select tafsili4Select = new Tafsili4Select("ContactsSimple1",Convert.ToInt64(tafsili3TextBox.Tag));
                                    tafsili4Select.ShowDialog();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            if (e.KeyCode == Keys.Up)
            {
                tafsili3TextBox.Focus();
            }
        }
        /// <summary>
        /// Paints the focused box yellow; the matching Leave handler sets it back to white.
        /// </summary>
        void moeenTextBox_Enter(object sender, EventArgs e)
        {
            moeenTextBox.BackColor = Color.Yellow;
        }
        void tafsili1TextBox_Enter(object sender, EventArgs e)
        {
            tafsili1TextBox.BackColor = Color.Yellow;
        }
        void tafsili2TextBox_Enter(object sender, EventArgs e)
        {
            tafsili2TextBox.BackColor = Color.Yellow;
        }
        void tafsili3TextBox_Enter(object sender, EventArgs e)
        {
            tafsili3TextBox.BackColor = Color.Yellow;
        }
        void tafsili4TextBox_Enter(object sender, EventArgs e)
        {
            tafsili4TextBox.BackColor = Color.Yellow;
        }
        /// <summary>
        /// Leave handlers always set white and do not restore any other colour the box had.
        /// </summary>
        void tafsili4TextBox_Leave(object sender, EventArgs e)
        {
            tafsili4TextBox.BackColor = Color.White;
        }
        void tafsili3TextBox_Leave(object sender, EventArgs e)
        {
            tafsili3TextBox.BackColor = Color.White;
        }
        void tafsili2TextBox_Leave(object sender, EventArgs e)
        {
            tafsili2TextBox.BackColor = Color.White;
        }
        void tafsili1TextBox_Leave(object sender, EventArgs e)
        {
            tafsili1TextBox.BackColor = Color.White;
        }
        void moeenTextBox_Leave(object sender, EventArgs e)
        {
            moeenTextBox.BackColor = Color.White;
        }
        /// <summary>
        /// Enter handler for kol, the top of the chain, so KolSelect gets no parent pk. Unlike the
        /// boxes below, it has no try/catch and uses double.TryParse. Text such as "ab" therefore
        /// opens the list instead of showing an error message.
        /// </summary>
        void kolTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (kolTextBox.Text == string.Empty)
                {
                    KolSelect kolSelect = new KolSelect("ContactsSimple1");
                    kolSelect.ShowDialog();
                }
                else
                {
                    double kolValue;
                    // For example, "0" or "x" opens KolSelect, while "12" goes on to the database
                    // check below.
                    if (!double.TryParse(kolTextBox.Text.Trim(), out kolValue) || kolValue == 0)
                    {
                        KolSelect kolSelect = new KolSelect("ContactsSimple1");
                        kolSelect.ShowDialog();
                    }
                    else
                    {
                        DataTable dt = new DataTable();
                        // A code such as "1.5" passes TryParse but becomes NULL in SqlCode, so the
                        // query finds no row and the dialog opens.
                        dt = MainAction.PublicSelect("select code from kol where code = " + SqlCode(kolTextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count < 1)
                        {
                            KolSelect kolSelect = new KolSelect("ContactsSimple1");
                            kolSelect.ShowDialog();
                        }
                    }
                }
            }
            // Runs after any dialog has closed. Enter or Down moves to moeen; Up has no target,
            // since kol is the first box.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                moeenTextBox.Focus();
                moeenTextBox.Select();
            }
        }
        void kolTextBox_Enter(object sender, EventArgs e)
        {
            kolTextBox.BackColor = Color.Yellow;
        }
        void kolTextBox_Leave(object sender, EventArgs e)
        {
            kolTextBox.BackColor = Color.White;
        }
        /// <summary>
        /// Resolves the kol code on every keystroke. It shows the name in lKol, stores the pk in
        /// the Tag and colours the text green or red. Clearing the text only empties the label; the
        /// Tag and the colour keep their last values.
        /// </summary>
        void kolTextBox_TextChanged(object sender, EventArgs e)
        {
            if (kolTextBox.Text != string.Empty)
            {
                // Marks the shared codeChanges flag. Every code box sets it whenever its text
                // becomes non-empty, and none of these handlers clears it.
                codeChanges = true;
                DataTable dtKol = new DataTable();
                // Tag is emptied so the typed code, not an earlier pk, decides the kol. The code is
                // resolved to a pk first, so the query below has a pk to look up by.
                kolTextBox.Tag = string.Empty;
                if (kolTextBox.Tag == null || kolTextBox.Tag.ToString() == string.Empty)
                {
                    if (kolTextBox.Text != string.Empty)
                    {
                        dtKol = MainAction.PublicSelect("select name,pk from kol where code = " + SqlCode(kolTextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                        if (dtKol.Rows.Count > 0)
                        {
                            kolTextBox.Tag = dtKol.Rows[0]["pk"];
                        }
                    }
                }
                // Compares object references, not text. When the code was found, Tag holds the pk
                // object taken from the row, so the test is true and the row is read again by pk.
                // When it was not found, Tag is still the string.Empty set above, so the else
                // branch queries by code again, finds nothing and leads to the red branch.
                if (kolTextBox.Tag != string.Empty)
                {
                    dtKol = MainAction.PublicSelect("select name,pk from kol where pk = " + kolTextBox.Tag + " and fpCode = " + PublicVars.fpCode);
                }
                else
                {
                    dtKol = MainAction.PublicSelect("select name,pk from kol where code = " + SqlCode(kolTextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                }
                if (dtKol.Rows.Count < 1)
                {
                    lKol.Text = string.Empty;
                    kolTextBox.Tag = string.Empty;
                    kolTextBox.ForeColor = Color.Red;
                }
                else
                {
                    lKol.Text = dtKol.Rows[0]["name"].ToString();
                    // Stored as text. The moeen handlers read it back through Convert.ToInt64,
                    // string concatenation or SqlCode.
                    kolTextBox.Tag = dtKol.Rows[0]["pk"].ToString();
                    kolTextBox.ForeColor = Color.Green;;
                }
            }
            else
            {
                lKol.Text = string.Empty;
            }
        }
        /// <summary>
        /// Resolves moeen only under the kol in kolTextBox.Tag. For example, kol Tag "7" with text
        /// "3" matches moeen code 3 with kolpk 7. Convert.ToString turns a null Tag into an empty
        /// string, which SqlCode makes NULL, so without a resolved kol the box turns red. Changing
        /// kol afterwards does not re-run this handler; the moeen Tag stays as it is until the
        /// moeen text changes.
        /// </summary>
        void moeenTextBox_TextChanged(object sender, EventArgs e)
        {
            if (moeenTextBox.Text != string.Empty)
            {
                codeChanges = true;
                DataTable dtMoeen = new DataTable();
                // When several rows match, the first row's name and pk are used.
                dtMoeen = MainAction.PublicSelect("select name,pk from moeen where code = " + SqlCode(moeenTextBox.Text) + " and kolpk = " + SqlCode(Convert.ToString(kolTextBox.Tag)) +" and fpCode = " + PublicVars.fpCode);
                if (dtMoeen.Rows.Count < 1)
                {
                    lMoeen.Text = string.Empty;
                    moeenTextBox.Tag = string.Empty;
                    moeenTextBox.ForeColor = Color.Red;
                }
                else
                {
                    lMoeen.Text = dtMoeen.Rows[0]["name"].ToString();
                    moeenTextBox.Tag = dtMoeen.Rows[0]["pk"].ToString();
                    moeenTextBox.ForeColor = Color.Green;
                }
            }
            else
            {
                lMoeen.Text = string.Empty;
            }
        }
        /// <summary>
        /// Resolves tafsili1 through a join with tafsili1Related, so a code only turns green when
        /// it is linked to the moeen pk in moeenTextBox.Tag. An existing but unlinked code turns
        /// red and empties the Tag that tafsili2 depends on.
        /// </summary>
        void tafsili1TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili1TextBox.Text != string.Empty)
            {
                codeChanges = true;
                DataTable dtTafsili1 = new DataTable();
                dtTafsili1 = MainAction.PublicSelect("select name,tafsili1.pk from tafsili1 inner join tafsili1Related on tafsili1.pk = tafsili1related.tafsili1PK where tafsili1related.moeenpk = " + SqlCode(Convert.ToString(moeenTextBox.Tag)) + " and code = " + SqlCode(tafsili1TextBox.Text) + " and tafsili1.fpCode = " + PublicVars.fpCode);
                if (dtTafsili1.Rows.Count < 1)
                {
                    lTafsili1.Text = string.Empty;
                    tafsili1TextBox.Tag = string.Empty;
                    tafsili1TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili1.Text = dtTafsili1.Rows[0]["name"].ToString();
                    tafsili1TextBox.Tag = dtTafsili1.Rows[0]["pk"].ToString();
                    tafsili1TextBox.ForeColor = Color.Green;
                }
            }
            else
            {
                lTafsili1.Text = string.Empty;
            }
        }
        /// <summary>
        /// Resolves tafsili2 only where tafsili2Related links it to the pk in tafsili1TextBox.Tag.
        /// An unresolved tafsili1 leaves that Tag empty or null, which SqlCode turns into NULL, so
        /// nothing matches.
        /// </summary>
        void tafsili2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili2TextBox.Text != string.Empty)
            {
                codeChanges = true;
                DataTable dtTafsili2 = new DataTable();
                dtTafsili2 = MainAction.PublicSelect("select name,tafsili2.pk from tafsili2 inner join tafsili2Related on tafsili2.pk = tafsili2related.tafsili2PK where tafsili2related.tafsili1pk = " + SqlCode(Convert.ToString(tafsili1TextBox.Tag)) + " and code = " + SqlCode(tafsili2TextBox.Text) + " and tafsili2.fpCode = " + PublicVars.fpCode);
                if (dtTafsili2.Rows.Count < 1)
                {
                    lTafsili2.Text = string.Empty;
                    tafsili2TextBox.Tag = string.Empty;
                    tafsili2TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili2.Text = dtTafsili2.Rows[0]["name"].ToString();
                    tafsili2TextBox.Tag = dtTafsili2.Rows[0]["pk"].ToString();
                    tafsili2TextBox.ForeColor = Color.Green;
                }
            }
            else
            {
                lTafsili2.Text = string.Empty;
            }
        }
        /// <summary>
        /// Resolves tafsili3 in the same way, through tafsili3Related and the pk in
        /// tafsili2TextBox.Tag.
        /// </summary>
        void tafsili3TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili3TextBox.Text != string.Empty)
            {
                codeChanges = true;
                DataTable dtTafsili3 = new DataTable();
                dtTafsili3 = MainAction.PublicSelect("select name,tafsili3.pk from tafsili3 inner join tafsili3Related on tafsili3.pk = tafsili3related.tafsili3PK where tafsili3related.tafsili2pk = " + SqlCode(Convert.ToString(tafsili2TextBox.Tag)) + " and code = " + SqlCode(tafsili3TextBox.Text) + " and tafsili3.fpCode = " + PublicVars.fpCode);
                if (dtTafsili3.Rows.Count < 1)
                {
                    lTafsili3.Text = string.Empty;
                    tafsili3TextBox.Tag = string.Empty;
                    tafsili3TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili3.Text = dtTafsili3.Rows[0]["name"].ToString();
                    tafsili3TextBox.Tag = dtTafsili3.Rows[0]["pk"].ToString();
                    tafsili3TextBox.ForeColor =Color.Green;
                }
            }
            else
            {
                lTafsili3.Text = string.Empty;
            }
        }
        /// <summary>
        /// Resolves tafsili4, the end of the chain, through tafsili4Related and the pk in
        /// tafsili3TextBox.Tag. Its Tag is not read by any other handler in this file.
        /// </summary>
        void tafsili4TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili4TextBox.Text != string.Empty)
            {
                codeChanges = true;
                DataTable dtTafsili4 = new DataTable();
                dtTafsili4 = MainAction.PublicSelect("select name,tafsili4.pk from tafsili4 inner join tafsili4Related on tafsili4.pk = tafsili4related.tafsili4PK where tafsili4related.tafsili3pk = " + SqlCode(Convert.ToString(tafsili3TextBox.Tag)) + " and code = " + SqlCode(tafsili4TextBox.Text) + " and tafsili4.fpCode = " + PublicVars.fpCode);
                if (dtTafsili4.Rows.Count < 1)
                {
                    lTafsili4.Text = String.Empty;
                    tafsili4TextBox.Tag = String.Empty;
                    tafsili4TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili4.Text = dtTafsili4.Rows[0]["name"].ToString();
                    tafsili4TextBox.Tag = dtTafsili4.Rows[0]["pk"].ToString();
                    tafsili4TextBox.ForeColor = Color.Green;
                }
            }
            else
            {
                lTafsili4.Text = string.Empty;
            }
        }
        /// <summary>
        /// Opens Sandoq.DefualtCustomer with ShowDialog; nothing is read back from it here.
        /// </summary>
        private void toolStripButton12_Click_1(object sender, EventArgs e)
        {
            Sandoq.DefualtCustomer defualtCustomer = new Sandoq.DefualtCustomer();
            defualtCustomer.ShowDialog();
        }
        /// <summary>
        /// On the first Enter only, jumps grid1 to the "name" cell of row 0 and clears firstLine.
        /// Later Enter presses do nothing here for as long as the flag stays false.
        /// </summary>
        private void grid1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (firstLine)
                {
                    grid1.CurrentCell = grid1["name", 0];
                    firstLine = false;
                }
            }
        }
        /// <summary>
        /// textBox10, textBox11, textBox12 and comboBox1 use the same yellow-on-enter,
        /// white-on-leave pair as the code boxes.
        /// </summary>
        private void textBox10_Enter(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.Yellow;
        }
        private void textBox11_Enter(object sender, EventArgs e)
        {
            textBox11.BackColor = Color.Yellow;
        }
        private void textBox10_Leave(object sender, EventArgs e)
        {
            textBox10.BackColor = Color.White ;
        }
        private void textBox11_Leave(object sender, EventArgs e)
        {
            textBox11.BackColor = Color.White ;
        }
        /// <summary>
        /// Enter or Down walks textBox10, then textBox11, then textBox2; Up is not handled.
        /// </summary>
        private void textBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                textBox11.Focus();
            }
        }
        private void textBox11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                textBox2.Focus();
            }
        }
        /// <summary>
        /// Imports rows from a spreadsheet by replaying the form's own controls. It opens the
        /// workbook read-only and takes the used range of the first sheet. For each row from the
        /// second on, it presses toolStripButton1, sets three combo boxes to their first item, puts
        /// the row's first cell in textBox1 and presses buttonX1. Each row therefore runs the same
        /// event handlers a user's clicks would.
        /// </summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            Excel.Application xlApp = null;
            Excel.Workbook xlwb = null;
            xlApp = new Excel.ApplicationClass();
            CultureInfo oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is switched to en-US for the whole import and restored after the
            // loop. It also applies to any parsing done by handlers that run during the replayed
            // clicks.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            xlwb = xlApp.Workbooks.Open("e:\\customers.xls", 0, true, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
            Excel.Worksheet xlSht = (Excel.Worksheet)xlwb.Worksheets[1];
            //Get the dimensions of the range. 
            Excel.Range xlRng = xlSht.UsedRange;
            DataTable dtExport = new DataTable();
            string tarikhSanad = string.Empty;
            // Starts at 2, so the first row of the used range is treated as a header. With 10 used
            // rows, rows 2 to 10 give nine imports.
            for (int i = 2; i <= xlRng.Rows.Count; i++)
            {
                try
                {
                    toolStripButton1.PerformClick();
                    comboBoxEx1.SelectedIndex = 0;
                    comboBoxEx2.SelectedIndex = 0;
                    comboBoxEx5.SelectedIndex = 0;
                    // Value2 is null for an empty cell, so ToString throws and that row ends up in
                    // the catch.
                    textBox1.Text = ((Excel.Range)xlRng.Cells[i, 1]).Value2.ToString().Trim();
                    buttonX1.PerformClick();
                }
                catch
                {
                    // Shows only the failed row's number, then the loop continues with the next
                    // row. For example, a failure on the third data row shows "4".
                    MessageBox.Show(i.ToString());
                }
            }
            // Reached only when the loop completes; the earlier culture is put back here.
            System.Threading.Thread.CurrentThread.CurrentCulture = oldCI;
        }

        /// <summary>
        /// Enter or Down moves from textBox12 to textBox7.
        /// </summary>
        private void textBox12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                textBox7.Focus();
            }
        }
        private void textBox12_Enter(object sender, EventArgs e)
        {
            textBox12.BackColor = Color.Yellow;
        }
        private void textBox12_Leave(object sender, EventArgs e)
        {
            textBox12.BackColor = Color.White;
        }
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.Yellow;
        }
        private void comboBox1_Leave(object sender, EventArgs e)
        {
            comboBox1.BackColor = Color.White;
        }

        /// <summary>
        /// Only Enter moves from comboBox1 to textBox9, so arrow keys keep changing the selected
        /// item.
        /// </summary>
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBox9.Focus();
            }
        }
        /// <summary>
        /// Ticks the tik2 cell on every row of grid2.
        /// </summary>
        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = true;
            }
        }

        /// <summary>
        /// Clears the tik2 cell on every row of grid2.
        /// </summary>
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = false;
            }
        }

        /// <summary>
        /// Hands grid2 as a whole to Class1.ExportToExcel.
        /// </summary>
        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid2);
        }

        /// <summary>
        /// Space toggles tik2 on the current row, then moves the current cell. On the last row it
        /// goes to column 2 of that same row; otherwise it goes to column 1 of the next row. For
        /// example, with 5 rows, Space on row 1 lands on row 2 column 1, and Space on row 4 stays
        /// on row 4 column 2.
        /// </summary>
        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid2.Rows.Count > 0)
                    {
                        // Convert.ToBoolean treats a null cell value as false, so an untouched
                        // cell becomes ticked.
                        if (Convert.ToBoolean(grid2["tik2", grid2.CurrentCell.RowIndex].Value) == false)
                        {
                            grid2["tik2", grid2.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            grid2["tik2", grid2.CurrentCell.RowIndex].Value = false;
                        }
                        // Any failure while moving the current cell is ignored, and the toggle
                        // made above stays in place.
                        try
                        {
                            if (grid2.Rows.Count - 1 == grid2.CurrentCell.RowIndex)
                            {
                                grid2.CurrentCell = grid2[2, grid2.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid2.CurrentCell = grid2[1, grid2.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Other failures, such as a grid with no current cell, show the exception
                    // message.
                    MessageBox.Show(ex.Message);
                }
            }
        }

    }
}
