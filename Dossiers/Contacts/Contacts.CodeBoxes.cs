/*
 * Event handlers for the Contacts form that drive a chain of six code boxes (kol, moeen and
 * tafsili1 to tafsili4), plus photo, grid and row-deletion actions. Typing a code fires a
 * TextChanged handler that queries MainAction.PublicSelect, shows the found name in the matching
 * label, colours the box green or red and stores the row's pk in the box's Tag. The next box down
 * uses that Tag as its parent filter, so the boxes have to be filled from top to bottom. Pressing
 * Return runs a KeyDown check that opens the matching selection dialog when the code is empty,
 * zero, unknown or not linked to its parent, then moves focus down. Every query is also filtered
 * by PublicVars.fpCode, and SqlCode turns typed text into a numeric literal or null before it goes
 * into a query.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dossiers;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Stimulsoft.Report;
using System.Data.SqlClient;
using DevComponents.DotNetBar.Controls;
using Public;
using Public.DBManagement;

namespace Dossiers.Contacts
{
    public partial class Contacts : Form
    {

        #region Defines
        #endregion

        /// <summary>
        /// Returns the text as an integer literal for embedding in SQL, or the word null when it
        /// does not parse as a long. For example, "42" gives "42" and " 7 " gives "7", because the
        /// default integer style allows surrounding spaces. Input such as "", "1.5", "12a" or a
        /// value beyond the long range gives "null", and a condition such as code = null matches no
        /// row under standard SQL comparison.
        /// </summary>
        private static string SqlCode(string text)
        {
            long code;
            return long.TryParse(text, out code) ? code.ToString() : "null";
        }

        #region Events

        /// <summary>
        /// Removes the current row of dataGridViewX6 after a Yes/No confirmation. The default
        /// button is the second one, so pressing Enter on the prompt answers No and keeps the row.
        /// Nothing in this method writes to the database; only the grid changes.
        /// </summary>
        private void حذفToolStripMenuItem6_Click(object sender, EventArgs e)
        {
            // MessageBoxOptions.RightAlign right-aligns the prompt text, and every confirmation
            // prompt in this file uses the same options.
            if (MessageBox.Show("آیا مطمئن به حذف این خط هستید؟", "توجه",
 MessageBoxButtons.YesNo, MessageBoxIcon.Question,
 MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) ==
 DialogResult.Yes)
            {
               
                dataGridViewX6.Rows.RemoveAt(dataGridViewX6.CurrentCell.RowIndex);

            }
        }
        /// <summary>
        /// Same confirm-then-remove pattern, applied to the current row of dataGridViewX7.
        /// </summary>
        private void حذفToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن به حذف این خط هستید؟", "توجه",
 MessageBoxButtons.YesNo, MessageBoxIcon.Question,
 MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) ==
 DialogResult.Yes)
            {

                dataGridViewX7.Rows.RemoveAt(dataGridViewX7.CurrentCell.RowIndex);

            }
        }
        /// <summary>
        /// Same confirm-then-remove pattern, applied to the current row of dataGridViewX8.
        /// </summary>
        private void حToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن به حذف این خط هستید؟", "توجه",
 MessageBoxButtons.YesNo, MessageBoxIcon.Question,
 MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) ==
 DialogResult.Yes)
            {

                dataGridViewX8.Rows.RemoveAt(dataGridViewX8.CurrentCell.RowIndex);

            }
        }
        /// <summary>
        /// Same confirm-then-remove pattern, applied to the current row of dataGridViewX9.
        /// </summary>
        private void حذفToolStripMenuItem8_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن به حذف این خط هستید؟", "توجه",
 MessageBoxButtons.YesNo, MessageBoxIcon.Question,
 MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) ==
 DialogResult.Yes)
            {

                dataGridViewX9.Rows.RemoveAt(dataGridViewX9.CurrentCell.RowIndex);

            }
        }
        /// <summary>
        /// Loads a JPEG, PNG or GIF chosen by the user into pictureBox1, for display only. Cancel
        /// is handled through the exception path: FileName stays empty, Image.FromFile throws, and
        /// the empty catch leaves the current picture unchanged.
        /// </summary>
        private void toolStripButton68_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog of = new OpenFileDialog();
                of.Filter = "JPEG Files(*.jpg)|*.jpg|PNG Files(*.png)|*.png|GIF Files(*.gif)|*.gif";
                of.ShowDialog();

                // Any other load failure, such as a file that is not a valid image, also ends in
                // the empty catch with no message shown.
                pictureBox1.Image = Image.FromFile(of.FileName);
            }
            catch
            {

            }
        }
        /// <summary>
        /// After confirmation, sets the hapic column of the current contact to null, then empties
        /// pictureBox1 so the form matches the stored state. The database update is issued before
        /// the box is cleared.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن به حذف عکس هستید؟", "توجه",
   MessageBoxButtons.YesNo, MessageBoxIcon.Question,
   MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) ==
   DialogResult.Yes)
            {
                // The row is matched on both contactPK and PublicVars.fpCode, so a contact with
                // the same pk under another fpCode is not touched.
                MainAction.PublicIUD("update contacts set hapic = null where pk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                pictureBox1.Image = null;
            }
        }
        /// <summary>
        /// Same removal flow as for pictureBox1, but for the haHamsarpic column and pictureBox2.
        /// </summary>
        private void toolStripButton6_Click_1(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن به حذف عکس هستید؟", "توجه",
                 MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                 MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) ==
                 DialogResult.Yes)
            {
                MainAction.PublicIUD("update contacts set haHamsarpic = null where pk = " + contactPK + " and fpCode = " + PublicVars.fpCode);
                pictureBox2.Image = null;
            }
        }
        /// <summary>
        /// Same file-picking flow as for pictureBox1, loading into pictureBox2. Cancel or a bad
        /// file ends in the empty catch with the picture unchanged.
        /// </summary>
        private void toolStripButton70_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog of = new OpenFileDialog();
                of.Filter = "JPEG Files(*.jpg)|*.jpg|PNG Files(*.png)|*.png|GIF Files(*.gif)|*.gif";
                of.ShowDialog();

                pictureBox2.Image = Image.FromFile(of.FileName);
            }
            catch
            {

            }
        }

        /// <summary>
        /// The Enter handlers paint each code box yellow while it has focus, and the matching Leave
        /// handlers restore white, so the highlight marks the box being edited.
        /// </summary>
        private void kolTextBox_Enter(object sender, EventArgs e)
        {
            kolTextBox.BackColor = Color.Yellow;
        }
        private void moeenTextBox_Enter(object sender, EventArgs e)
        {
            moeenTextBox.BackColor = Color.Yellow;
        }
        private void tafsili1TextBox_Enter(object sender, EventArgs e)
        {
            tafsili1TextBox.BackColor = Color.Yellow;
        }
        private void tafsili2TextBox_Enter(object sender, EventArgs e)
        {
            tafsili2TextBox.BackColor = Color.Yellow;
        }
        private void tafsili3TextBox_Enter(object sender, EventArgs e)
        {
            tafsili3TextBox.BackColor = Color.Yellow;
        }
        private void tafsili4TextBox_Enter(object sender, EventArgs e)
        {
            tafsili4TextBox.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Restores white when focus leaves. ForeColor, which the TextChanged handlers use to show
        /// found or not found, is left as it is.
        /// </summary>
        private void kolTextBox_Leave(object sender, EventArgs e)
        {
            kolTextBox.BackColor = Color.White;
        }
        private void moeenTextBox_Leave(object sender, EventArgs e)
        {
            moeenTextBox.BackColor = Color.White;
        }
        private void tafsili1TextBox_Leave(object sender, EventArgs e)
        {
            tafsili1TextBox.BackColor = Color.White;
        }
        private void tafsili2TextBox_Leave(object sender, EventArgs e)
        {
            tafsili2TextBox.BackColor = Color.White;
        }
        private void tafsili3TextBox_Leave(object sender, EventArgs e)
        {
            tafsili3TextBox.BackColor = Color.White;
        }
        private void tafsili4TextBox_Leave(object sender, EventArgs e)
        {
            tafsili4TextBox.BackColor = Color.White;
        }

        /// <summary>
        /// On Return, checks the kol code before moving on. Empty text, non-numeric text, zero, or
        /// a code with no kol row under the current fpCode each open KolSelect with the "Contacts"
        /// argument; a valid code opens nothing. Return and Down then move focus to moeenTextBox,
        /// after any dialog has closed, because ShowDialog is modal.
        /// </summary>
        private void kolTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (kolTextBox.Text == string.Empty)
                {
                    Public.KolSelect kol = new Public.KolSelect("Contacts");
                    kol.ShowDialog();
                }
                else
                {
                    double kolCode;
                    // The numeric check here uses double, while the query uses SqlCode's long
                    // parse. So "1.5" passes this check as non-zero, becomes null in the query,
                    // finds no row and opens the dialog anyway.
                    if (!double.TryParse(kolTextBox.Text.Trim(), out kolCode) || kolCode == 0)
                    {
                        Public.KolSelect kol = new Public.KolSelect("Contacts");
                        kol.ShowDialog();
                    }
                    else
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        // Reached only with a non-zero number. The query only tests whether a kol
                        // row with this code exists; it does not set Tag, which
                        // kolTextBox_TextChanged does.
                        dt = MainAction.PublicSelect("select code from kol where code = " + SqlCode(kolTextBox.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count < 1)
                        {
                            Public.KolSelect kol = new Public.KolSelect("Contacts");
                            kol.ShowDialog();
                        }
                    }
                }


            }
            // This check is separate from the Return block, so Down moves focus without running
            // any validation.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                moeenTextBox.Focus();
            }
        }
        /// <summary>
        /// Checks the moeen code on Return in the same way as kol, but within the chosen kol. Parse
        /// and Tag errors are caught and shown in a message box, and the navigation below still
        /// runs because it sits outside the try.
        /// </summary>
        private void moeenTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (moeenTextBox.Text == string.Empty)
                    {
                        // Tag.ToString() throws when kolTextBox.Tag is null, for example before
                        // any kol code has been typed. The exception lands in the catch below.
                        Public.MoeenSelect Moeen = new Public.MoeenSelect("Contacts", Convert.ToInt64(kolTextBox.Tag.ToString()));
                        Moeen.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(moeenTextBox.Text.Trim()) == 0)
                        {
                            // Convert.ToInt64 on a null Tag gives 0. A Tag of string.Empty, which
                            // is set when the kol code was not found, throws FormatException
                            // instead.
                            Public.MoeenSelect Moeen = new Public.MoeenSelect("Contacts", Convert.ToInt64(kolTextBox.Tag));
                            Moeen.ShowDialog();
                        }
                        else
                        {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            // The existence check is tied to the parent: kolpk must equal the pk
                            // that kolTextBox_TextChanged stored in kolTextBox.Tag.
                            dt = MainAction.PublicSelect("select code from moeen where code = " + SqlCode(moeenTextBox.Text.Trim()) + " and kolpk = " + kolTextBox.Tag + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Public.MoeenSelect Moeen = new Public.MoeenSelect("Contacts", Convert.ToInt64(kolTextBox.Tag));
                                Moeen.ShowDialog();
                            }
                        }
                    }

                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message);
            }
            // Return and Down move to tafsili1TextBox and Up goes back to kolTextBox, whether or
            // not validation succeeded.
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
        /// Checks tafsili1 on Return in two steps. First the code must exist in tafsili1 under
        /// fpCode; then the found row must be linked to the chosen moeen through tafsili1Related.
        /// </summary>
        private void tafsili1TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili1TextBox.Text == string.Empty)
                    {
                        Public.Tafsili1Select t1 = new Public.Tafsili1Select("Contacts", Convert.ToInt64(moeenTextBox.Tag.ToString()));
                        t1.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili1TextBox.Text.Trim()) == 0)
                        {
                            //مدیریت تفاصیل سطح 1
                            Public.Tafsili1Select t1 = new Public.Tafsili1Select("Contacts", Convert.ToInt64(moeenTextBox.Tag));
                            t1.ShowDialog();
                        }
                        else
                        {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            // Only the first matching row's pk is used in the link check, so if
                            // several tafsili1 rows share a code, only that row is tested.
                            dt = MainAction.PublicSelect("select pk,code from tafsili1 where code = " + SqlCode(tafsili1TextBox.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Public.Tafsili1Select t1 = new Public.Tafsili1Select("Contacts", Convert.ToInt64(moeenTextBox.Tag));
                                t1.ShowDialog();
                            }
                            else
                            {
                                System.Data.DataTable dt2 = new System.Data.DataTable();
                                // The code exists but is not linked to moeenTextBox.Tag. This case
                                // opens the dialog with "ContactsSimple1" instead of "Contacts",
                                // the only dialog in this file opened with a different argument.
                                dt2 = MainAction.PublicSelect("select * from tafsili1Related where fpCode = " + PublicVars.fpCode + " and moeenPK = " + moeenTextBox.Tag + " and tafsili1PK = " + dt.Rows[0]["PK"]);
                                if (dt2.Rows.Count < 1)
                                {
                                    Public.Tafsili1Select t1 = new Public.Tafsili1Select("ContactsSimple1", Convert.ToInt64(moeenTextBox.Tag));
                                    t1.ShowDialog();
                                }
                            }
                        }
                    }


                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message);
            }
            // Return and Down move to tafsili2TextBox, and Up returns to moeenTextBox.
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
        /// Same two-step check as tafsili1, one level down. The code must exist in tafsili2 and be
        /// linked through tafsili2Related to the pk held in tafsili1TextBox.Tag; otherwise
        /// Tafsili2Select opens with that Tag as the parent.
        /// </summary>
        private void tafsili2TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili2TextBox.Text == string.Empty)
                    {
                        Public.Tafsili2Select t2 = new Public.Tafsili2Select("Contacts", Convert.ToInt64(tafsili1TextBox.Tag.ToString()));
                        t2.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili2TextBox.Text.Trim()) == 0)
                        {
                            Public.Tafsili2Select t2 = new Public.Tafsili2Select("Contacts", Convert.ToInt64(tafsili1TextBox.Tag));
                            t2.ShowDialog();
                        }
                        else
                        {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            dt = MainAction.PublicSelect("select pk,code from tafsili2 where code = " + SqlCode(tafsili2TextBox.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Public.Tafsili2Select t2 = new Public.Tafsili2Select("Contacts", Convert.ToInt64(tafsili1TextBox.Tag));
                                t2.ShowDialog();
                            }
                            else
                            {
                                System.Data.DataTable dt2 = new System.Data.DataTable();
                                // Unlike tafsili1, a missing link here opens the dialog with the
                                // usual "Contacts" argument.
                                dt2 = MainAction.PublicSelect("select * from tafsili2Related where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + tafsili1TextBox.Tag + " and tafsili2PK = " + dt.Rows[0]["PK"]);
                                if (dt2.Rows.Count < 1)
                                {
                                    Public.Tafsili2Select t2 = new Public.Tafsili2Select("Contacts", Convert.ToInt64(tafsili1TextBox.Tag));
                                    t2.ShowDialog();
                                }
                            }
                        }
                    }


                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message);
            }
            // Return and Down move to tafsili3TextBox, and Up returns to tafsili1TextBox.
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
        /// Same two-step check for tafsili3, against the pk in tafsili2TextBox.Tag through
        /// tafsili3Related.
        /// </summary>
        private void tafsili3TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili3TextBox.Text == string.Empty)
                    {
                        Public.Tafsili3Select t3 = new Public.Tafsili3Select("Contacts", Convert.ToInt64(tafsili2TextBox.Tag.ToString()));
                        t3.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili3TextBox.Text.Trim()) == 0)
                        {
                            Public.Tafsili3Select t3 = new Public.Tafsili3Select("Contacts", Convert.ToInt64(tafsili2TextBox.Tag));
                            t3.ShowDialog();
                        }
                        else
                        {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            dt = MainAction.PublicSelect("select pk,code from tafsili3 where code = " + SqlCode(tafsili3TextBox.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Public.Tafsili3Select t3 = new Public.Tafsili3Select("Contacts", Convert.ToInt64(tafsili2TextBox.Tag));
                                t3.ShowDialog();
                            }
                            else
                            {
                                System.Data.DataTable dt2 = new System.Data.DataTable();
                                dt2 = MainAction.PublicSelect("select * from tafsili3Related where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + tafsili2TextBox.Tag + " and tafsili3PK = " + dt.Rows[0]["PK"]);
                                if (dt2.Rows.Count < 1)
                                {
                                    Public.Tafsili3Select t3 = new Public.Tafsili3Select("Contacts", Convert.ToInt64(tafsili2TextBox.Tag));
                                    t3.ShowDialog();
                                }
                            }
                        }
                    }


                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message);
            }
            // Return and Down move to tafsili4TextBox, and Up returns to tafsili2TextBox.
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
        /// Same two-step check for tafsili4, against tafsili3TextBox.Tag through tafsili4Related.
        /// As the last box in the chain it has no Return or Down navigation; only Up moves focus
        /// back to tafsili3TextBox.
        /// </summary>
        private void tafsili4TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (tafsili4TextBox.Text == string.Empty)
                    {
                        Public.Tafsili4Select t4 = new Public.Tafsili4Select("Contacts", Convert.ToInt64(tafsili3TextBox.Tag.ToString()));
                        t4.ShowDialog();
                    }
                    else
                    {
                        if (Convert.ToDouble(tafsili4TextBox.Text.Trim()) == 0)
                        {
                            Public.Tafsili4Select t4 = new Public.Tafsili4Select("Contacts", Convert.ToInt64(tafsili3TextBox.Tag));
                            t4.ShowDialog();
                        }
                        else
                        {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            dt = MainAction.PublicSelect("select pk,code from tafsili4 where code = " + SqlCode(tafsili4TextBox.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                            if (dt.Rows.Count < 1)
                            {
                                Public.Tafsili4Select t4 = new Public.Tafsili4Select("Contacts", Convert.ToInt64(tafsili3TextBox.Tag));
                                t4.ShowDialog();
                            }
                            else
                            {
                                System.Data.DataTable dt2 = new System.Data.DataTable();
                                dt2 = MainAction.PublicSelect("select * from tafsili4Related where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + tafsili3TextBox.Tag + " and tafsili4PK = " + dt.Rows[0]["PK"]);
                                if (dt2.Rows.Count < 1)
                                {
                                    Public.Tafsili4Select t4 = new Public.Tafsili4Select("Contacts", Convert.ToInt64(tafsili3TextBox.Tag));
                                    t4.ShowDialog();
                                }
                            }
                        }
                    }


                }
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message);
            }
            if (e.KeyCode == Keys.Up)
            {
                tafsili3TextBox.Focus();
            }
        }

        /// <summary>
        /// Resolves the typed kol code to its name and pk. On a match, lKol shows the name, Tag
        /// gets the pk as a string and the text turns green; on no match, the label clears and the
        /// text turns red. Emptying the box clears only the label, so Tag, colour and codeChanges
        /// keep their previous values.
        /// </summary>
        private void kolTextBox_TextChanged(object sender, EventArgs e)
        {
            if (kolTextBox.Text != string.Empty)
            {
                System.Data.DataTable dt = new System.Data.DataTable();

                // Tag is looked up again from the code on every edit; the pk query below then
                // reloads the name from that Tag.
                kolTextBox.Tag = null;
                if (kolTextBox.Tag == null || kolTextBox.Tag.ToString() == string.Empty)
                {
                    if (kolTextBox.Text != string.Empty)
                    {
                        dt = MainAction.PublicSelect("select name,pk from kol where code = " + SqlCode(kolTextBox.Text) + " and fpCode = " + PublicVars.fpCode);
                        if (dt.Rows.Count > 0)
                        {
                            kolTextBox.Tag = dt.Rows[0]["pk"];
                        }
                    }
                }

                // Set only on the non-empty branch, so clearing the code does not mark a change.
                codeChanges = true;
                // A Tag holding a pk reloads the name by pk; a null or empty Tag falls back to the
                // code query.
                if (kolTextBox.Tag != null && kolTextBox.Tag.ToString() != string.Empty)
                {
                    dt = MainAction.PublicSelect("select name,pk from kol where pk = " + kolTextBox.Tag + " and fpCode = " + PublicVars.fpCode);
                }
                else
                {
                    dt = MainAction.PublicSelect("select name,pk from kol where code = " + SqlCode(kolTextBox.Text.Trim()) + " and fpCode = " + PublicVars.fpCode);
                }

                if (dt.Rows.Count < 1)
                {
                    lKol.Text = string.Empty;
                    // An unknown code leaves Tag as string.Empty, and the next level's queries then
                    // match no row.
                    kolTextBox.Tag = string.Empty;
                    kolTextBox.ForeColor = Color.Red;
                }
                else
                {
                    // Example: code 11 matching a row with pk 5 leaves Tag as "5", and a later
                    // moeen lookup then filters on kolpk = 5.
                    lKol.Text = dt.Rows[0]["name"].ToString();
                    // This handler does not re-run the moeen lookup. A moeen code typed earlier
                    // keeps its old name, colour and Tag until moeenTextBox itself is edited.
                    kolTextBox.Tag = dt.Rows[0]["pk"].ToString();
                    kolTextBox.ForeColor = Color.Green;
                }
            }
            else
            {
                lKol.Text = string.Empty;
            }
        }
        /// <summary>
        /// Looks up the moeen code within the kol whose pk is in kolTextBox.Tag. Convert.ToString
        /// turns a null Tag into an empty string, and SqlCode turns that into null, so before any
        /// kol is resolved no moeen row is found and the box goes red.
        /// </summary>
        private void moeenTextBox_TextChanged(object sender, EventArgs e)
        {
            if (moeenTextBox.Text != string.Empty)
            {
                // Set before the query, so even a code that is not found marks the form as
                // changed.
                codeChanges = true;
                System.Data.DataTable dt = new System.Data.DataTable();
                dt = MainAction.PublicSelect("select name,pk from moeen where code = " + SqlCode(moeenTextBox.Text.Trim()) + " and kolpk = " + SqlCode(Convert.ToString(kolTextBox.Tag)) + " and fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                {
                    lMoeen.Text = string.Empty;
                    moeenTextBox.Tag = string.Empty;
                    moeenTextBox.ForeColor = Color.Red;
                }
                else
                {
                    lMoeen.Text = dt.Rows[0]["name"].ToString();
                    // The pk stored here is the parent filter for the tafsili1 lookup and for the
                    // Tafsili1Select dialogs opened from tafsili1TextBox_KeyDown.
                    moeenTextBox.Tag = dt.Rows[0]["pk"].ToString();
                    moeenTextBox.ForeColor = Color.Green;
                }

            }
            else
            {
                lMoeen.Text = string.Empty;
            }
        }
        /// <summary>
        /// Finds the tafsili1 name and pk only among rows linked to the current moeen: the inner
        /// join keeps rows whose tafsili1Related.moeenpk equals moeenTextBox.Tag and whose code
        /// matches. A code that exists but is not linked to this moeen counts as not found and
        /// turns red.
        /// </summary>
        private void tafsili1TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili1TextBox.Text != string.Empty)
            {
                codeChanges = true;
                System.Data.DataTable dt = new System.Data.DataTable();
                // Only tafsili1.fpCode is filtered; the link rows are matched by moeenpk and the
                // join alone.
                dt = MainAction.PublicSelect("select name,tafsili1.pk from tafsili1 inner join tafsili1Related on tafsili1.pk = tafsili1related.tafsili1PK where tafsili1related.moeenpk = " + SqlCode(Convert.ToString(moeenTextBox.Tag)) + " and code = " + SqlCode(tafsili1TextBox.Text.Trim()) + " and tafsili1.fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                {
                    lTafsili1.Text = string.Empty;
                    tafsili1TextBox.Tag = string.Empty;
                    tafsili1TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili1.Text = dt.Rows[0]["name"].ToString();
                    tafsili1TextBox.Tag = dt.Rows[0]["pk"].ToString();
                    tafsili1TextBox.ForeColor = Color.Green;
                }

            }
            else
            {
                lTafsili1.Text = string.Empty;
            }
        }
        /// <summary>
        /// Same linked lookup for tafsili2, restricted through tafsili2Related to the tafsili1 pk
        /// in tafsili1TextBox.Tag. The pk it stores becomes the filter for tafsili3.
        /// </summary>
        private void tafsili2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili2TextBox.Text != string.Empty)
            {
                codeChanges = true;
                System.Data.DataTable dt = new System.Data.DataTable();
                dt = MainAction.PublicSelect("select name,tafsili2.pk from tafsili2 inner join tafsili2Related on tafsili2.pk = tafsili2related.tafsili2PK where tafsili2related.tafsili1pk = " + SqlCode(Convert.ToString(tafsili1TextBox.Tag)) + " and code = " + SqlCode(tafsili2TextBox.Text.Trim()) + " and tafsili2.fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                {
                    lTafsili2.Text = string.Empty;
                    tafsili2TextBox.Tag = string.Empty;
                    tafsili2TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili2.Text = dt.Rows[0]["name"].ToString();
                    tafsili2TextBox.Tag = dt.Rows[0]["pk"].ToString();
                    tafsili2TextBox.ForeColor = Color.Green;
                }

            }
            else
            {
                lTafsili2.Text = string.Empty;
            }
        }
        /// <summary>
        /// Same linked lookup for tafsili3 under tafsili2TextBox.Tag, and the pk it stores feeds
        /// the tafsili4 lookup.
        /// </summary>
        private void tafsili3TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili3TextBox.Text != string.Empty)
            {
                codeChanges = true;
                System.Data.DataTable dt = new System.Data.DataTable();
                dt = MainAction.PublicSelect("select name,tafsili3.pk from tafsili3 inner join tafsili3Related on tafsili3.pk = tafsili3related.tafsili3PK where tafsili3related.tafsili2pk = " + SqlCode(Convert.ToString(tafsili2TextBox.Tag)) + " and code = " + SqlCode(tafsili3TextBox.Text.Trim()) + " and tafsili3.fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                {
                    lTafsili3.Text = string.Empty;
                    tafsili3TextBox.Tag = string.Empty;
                    tafsili3TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili3.Text = dt.Rows[0]["name"].ToString();
                    tafsili3TextBox.Tag = dt.Rows[0]["pk"].ToString();
                    tafsili3TextBox.ForeColor = Color.Green;
                }

            }
            else
            {
                lTafsili3.Text = string.Empty;
            }        
        }
        /// <summary>
        /// Same linked lookup for tafsili4 under tafsili3TextBox.Tag. As the last level, no other
        /// box in this file reads its Tag.
        /// </summary>
        private void tafsili4TextBox_TextChanged(object sender, EventArgs e)
        {
            if (tafsili4TextBox.Text != string.Empty)
            {
                codeChanges = true;
                System.Data.DataTable dt = new System.Data.DataTable();
                dt = MainAction.PublicSelect("select name,tafsili4.pk from tafsili4 inner join tafsili4Related on tafsili4.pk = tafsili4related.tafsili4PK where tafsili4related.tafsili3pk = " + SqlCode(Convert.ToString(tafsili3TextBox.Tag)) + " and code = " + SqlCode(tafsili4TextBox.Text.Trim()) + " and tafsili4.fpCode = " + PublicVars.fpCode);
                if (dt.Rows.Count < 1)
                {
                    lTafsili4.Text = string.Empty;
                    tafsili4TextBox.Tag = string.Empty;
                    tafsili4TextBox.ForeColor = Color.Red;
                }
                else
                {
                    lTafsili4.Text = dt.Rows[0]["name"].ToString();
                    tafsili4TextBox.Tag = dt.Rows[0]["pk"].ToString();
                    tafsili4TextBox.ForeColor = Color.Green;
                }

            }
            else
            {
                lTafsili4.Text = string.Empty;
            }
        }
        
        
        
        
        
        /// <summary>
        /// Ticks the tik2 check column on every row of grid2.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = true;
            }
        }
        /// <summary>
        /// Clears tik2 on every row, the reverse of the select-all button above.
        /// </summary>
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = false;
            }
        }
        /// <summary>
        /// Hands grid2 to Public.Class1.ExportToExcel, which decides what is written.
        /// </summary>
        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            Public.Class1.ExportToExcel(grid2);
        }
        /// <summary>
        /// Space toggles the tik2 box of the current row, then advances the cursor, so repeated
        /// presses tick rows in sequence. Convert.ToBoolean returns false for a null cell value, so
        /// an unset box becomes ticked.
        /// </summary>
        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
             if (e.KeyCode == Keys.Space)
             {
                 try
                 {
                     if (grid2.Rows.Count > 0)
                     {
                         if (Convert.ToBoolean(grid2["tik2", grid2.CurrentCell.RowIndex].Value) == false)
                         {
                             grid2["tik2", grid2.CurrentCell.RowIndex].Value = true;
                         }
                         else
                         {
                             grid2["tik2", grid2.CurrentCell.RowIndex].Value = false;
                         }

                         try
                         {
                             // On the last row the cursor moves to column 2 of the same row;
                             // otherwise it goes to column 1 of the next row. With 5 rows, Space
                             // on row 2 lands on row 3, column 1, while Space on row 4 stays on
                             // row 4, column 2. Errors from moving the cell are swallowed, and the
                             // toggle is kept.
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
                         { }
                     }
                 }
                 catch (Exception Exp)
                 {
                     MessageBox.Show(Exp.Message);
                 }
               
             }
        }
        /// <summary>
        /// Same focus highlight for nTextBox1 and comboBoxEx5: yellow on Enter, white on Leave.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            this.nTextBox1.BackColor = Color.Yellow;
        }
        private void comboBoxEx5_Enter(object sender, EventArgs e)
        {
            this.comboBoxEx5.BackColor = Color.Yellow;
        }
        private void comboBoxEx5_Leave(object sender, EventArgs e)
        {
            this.comboBoxEx5.BackColor = Color.White;
        }
        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            this.nTextBox1.BackColor = Color.White;
        }

        /// <summary>
        /// Return in nTextBox1 moves focus to comboBoxEx5; other keys are left to the box.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
       {
           if (e.KeyCode == Keys.Return)
           {
               this.comboBoxEx5.Focus ();
           }
       }
      
        /// <summary>
        /// Opens ContactsVIP modally and calls Combo8_Refresh only after that dialog closes, so the
        /// refresh runs after any changes made there.
        /// </summary>
        private void buttonX12_Click(object sender, EventArgs e)
        {
            ContactsVIP frmConts = new ContactsVIP();
            frmConts.ShowDialog();
            Combo8_Refresh();
        }
        #endregion
    }
}
