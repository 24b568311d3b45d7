/*
 * Keeps this form's price grid and account-code boxes readable and consistent while the user
 * edits. After any cell in grid3 is validated, the price cell of the current row is checked. Text
 * that is not numeric is forced to "0". The comma-free digits are then stored in the cell's Tag,
 * and its displayed Value is rebuilt from them by Public.Class1.money. Account boxes hold their
 * numeric code in Tag, and hovering one turns that code into a description tooltip; moeen boxes
 * also pass the Tag of the kol box with the same index. Product buttons store a distinct key in
 * wichCom and then open a modal Public.CodesSelect over "Products".
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace CarFix.CarDossiers
{
    public partial class Khadamat : Form
    {
        /// <summary>
        /// Runs after any cell of grid3 passes validation, but it always works on the "price"
        /// column of the current row. Editing another column in a row therefore also reformats that
        /// row's price. The two blocks must stay in this order: a rejected entry is first forced to
        /// "0", then formatted exactly like an accepted one.
        /// </summary>
        private void grid3_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // A null price, such as an untouched new row, skips both blocks and leaves Tag and
            // Value as they were.
            if (grid3["price", grid3.CurrentCell.RowIndex].Value != null)
            {
                // Commas are stripped before the number test, so an already formatted value such
                // as "1,250" is tested as "1250" and passes when the cell is validated again.
                if (!Public.Class1.IsNumber(
                    grid3["price", grid3.CurrentCell.RowIndex].Value.ToString().Replace(",", "")))
                {
                    // Both Tag and Value are reset here. The next block then writes "0" into Tag
                    // again and sets Value to money("0"), so typing "abc" ends with the formatted
                    // form of zero.
                    grid3["price", grid3.CurrentCell.RowIndex].Tag = "0";
                    grid3["price", grid3.CurrentCell.RowIndex].Value = "0";
                }
            }

            // If the value was non-null above, it is still non-null here, because the reset above
            // only ever writes "0".
            if (grid3["price", grid3.CurrentCell.RowIndex].Value != null)
            {
                // Tag receives the comma-free text; for example, "1,250,000" is stored as
                // "1250000". Code that needs the numeric price can read Tag instead of parsing the
                // display text.
                grid3["price", grid3.CurrentCell.RowIndex].Tag =
                    grid3["price", grid3.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                // Value is rebuilt from Tag, not from the old Value, so the display always comes
                // from the stored digits. Tag must be assigned before this line for that to hold.
                grid3["price", grid3.CurrentCell.RowIndex].Value =
                    Public.Class1.money(grid3["price", grid3.CurrentCell.RowIndex].Tag.ToString());
            }
        }

        /// <summary>
        /// Opens KhadamatQC modally. This handler returns only after that form closes, and nothing
        /// is read back from it here.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            KhadamatQC QC = new KhadamatQC();
            QC.ShowDialog();
        }

        /// <summary>
        /// Only Enter is acted on. It moves focus to checkBox1. Other keys fall through unchanged,
        /// and e is not marked as handled.
        /// </summary>
        private void nTextBox14_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                checkBox1.Focus();
            }
        }

        /// <summary>
        /// Enter and Leave work as a pair: the box is yellow while focused and white after focus
        /// leaves, whatever colour it had before.
        /// </summary>
        private void nTextBox14_Enter(object sender, EventArgs e)
        {
            nTextBox14.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox14_Leave(object sender, EventArgs e)
        {
            nTextBox14.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Tag holds the account code, and Convert.ToInt64 turns it into a long; a null Tag gives
        /// 0. That code and Public.PublicVars.fpCode go to GetTafsili2Description, whose result
        /// becomes the tooltip body under a fixed header.
        /// </summary>
        private void txtTafsili2_3_MouseEnter(object sender, EventArgs e)
        {
            // This handler has no try/catch. A Tag that Convert.ToInt64 cannot parse throws out of
            // the MouseEnter event, whereas the handlers from txtkol5 onward swallow such errors.
            superTooltip1.SetSuperTooltip(txtTafsili2_3, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili2Description(Convert.ToInt64(txtTafsili2_3.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// The tooltip is registered again on every hover, so after Tag changes, the next
        /// MouseEnter shows the description for the new code.
        /// </summary>
        private void txtTafsili2_4_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili2_4, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili2Description(Convert.ToInt64(txtTafsili2_4.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// Third-level tafsili boxes call GetTafsili3Description with the same arguments. The
        /// method called, not the box, decides which account level the code is looked up in.
        /// </summary>
        private void txtTafsili3_1_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili3_1, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_1.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// Each hover calls Public.Class1 again rather than reusing earlier text, so the
        /// description always matches the current Tag.
        /// </summary>
        private void txtTafsili3_2_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili3_2, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_2.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// Same pattern with no exception handling, so a failed conversion or lookup surfaces from
        /// the event.
        /// </summary>
        private void txtTafsili3_3_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili3_3, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_3.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// The control passed to SetSuperTooltip must be the same box whose Tag is read. Otherwise
        /// one box would show another box's description.
        /// </summary>
        private void txtTafsili3_4_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili3_4, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_4.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// Fourth-level boxes call GetTafsili4Description. A null Tag becomes code 0, and 0 is what
        /// gets looked up.
        /// </summary>
        private void txtTafsili4_1_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili4_1, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_1.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// Same fourth-level lookup, keyed on this box's own Tag.
        /// </summary>
        private void txtTafsili4_2_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili4_2, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_2.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// Same lookup for txtTafsili4_3. The header and the Office2003 colour are identical across
        /// all these boxes.
        /// </summary>
        private void txtTafsili4_3_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili4_3, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_3.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// The last of the fourth-level boxes without a try/catch.
        /// </summary>
        private void txtTafsili4_4_MouseEnter(object sender, EventArgs e)
        {
            superTooltip1.SetSuperTooltip(txtTafsili4_4, new SuperTooltipInfo("شرح حساب :", "",
                Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_4.Tag),
                    Public.PublicVars.fpCode),
                null, null, eTooltipColor.Office2003));
        }

        /// <summary>
        /// wichCom is assigned before ShowDialog. Because ShowDialog blocks until the dialog
        /// closes, the key is already in place for the whole time the dialog is open.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            // Each product button writes its own key. The eleven keys used are "bkharid",
            // "bforoosh", "kharid", "tforoosh", "tbforoosh", "tkharid", "tbkharid", "afforoosh",
            // "afbforoosh", "afkharid" and "afbkharid". A new button needs a key outside this set.
            wichCom = "bkharid";
            // A fresh CodesSelect is built on every click with the "Products" argument, and its
            // result is not read here.
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Same picker, but it records "bforoosh" so this button's choice can be told apart from
        /// the others.
        /// </summary>
        private void buttonX3_Click(object sender, EventArgs e)
        {
            wichCom = "bforoosh";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Records the unprefixed key "kharid". Keys are compared as whole strings, so it is
        /// distinct from "bkharid", "tkharid" and the rest.
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {
            wichCom = "kharid";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Picker for the "tforoosh" slot. The dialog blocks until closed.
        /// </summary>
        private void buttonX9_Click(object sender, EventArgs e)
        {
            wichCom = "tforoosh";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Picker for the "tbforoosh" slot.
        /// </summary>
        private void buttonX8_Click(object sender, EventArgs e)
        {
            wichCom = "tbforoosh";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Picker for the "tkharid" slot.
        /// </summary>
        private void buttonX7_Click(object sender, EventArgs e)
        {
            wichCom = "tkharid";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Picker for the "tbkharid" slot, the last of the first group of product buttons.
        /// </summary>
        private void buttonX6_Click(object sender, EventArgs e)
        {
            wichCom = "tbkharid";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// From here on, the hover work sits inside a try with an empty catch. If Convert.ToInt64
        /// rejects the Tag or the description lookup fails, no tooltip is set on that hover and the
        /// error is silently dropped.
        /// </summary>
        private void txtkol5_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Kol boxes use GetKolDescription, which is given only the box's own code and
                // fpCode.
                superTooltip1.SetSuperTooltip(txtkol5, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol5.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same kol lookup for txtkol6. Its Tag is also read by txtMoeen6's handler.
        /// </summary>
        private void txtkol6_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtkol6, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol6.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same kol lookup for txtkol7, which is paired with txtMoeen7.
        /// </summary>
        private void txtkol7_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtkol7, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol7.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same kol lookup for txtkol8, which is paired with txtMoeen8.
        /// </summary>
        private void txtkol8_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtkol8, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol8.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The moeen lookup takes two codes: this box's Tag, and the Tag of txtkol5, the kol box
        /// with the same index. The description therefore depends on the pair. An empty kol Tag
        /// converts to 0, and 0 is passed as the kol code.
        /// </summary>
        private void txtMoeen5_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Arguments are evaluated left to right, so a bad txtMoeen5.Tag throws before
                // txtkol5.Tag is converted. Either failure ends in the empty catch.
                superTooltip1.SetSuperTooltip(txtMoeen5, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen5.Tag),
                        Convert.ToInt64(txtkol5.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs txtMoeen6 with txtkol6. Changing the kol box's Tag changes this tooltip even if
        /// the moeen code stays the same.
        /// </summary>
        private void txtMoeen6_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtMoeen6, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen6.Tag),
                        Convert.ToInt64(txtkol6.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs txtMoeen7 with txtkol7.
        /// </summary>
        private void txtMoeen7_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtMoeen7, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen7.Tag),
                        Convert.ToInt64(txtkol7.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs txtMoeen8 with txtkol8.
        /// </summary>
        private void txtMoeen8_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtMoeen8, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen8.Tag),
                        Convert.ToInt64(txtkol8.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// First-level tafsili boxes call GetTafsili1Description with the box's code and fpCode.
        /// Errors are swallowed, as in the handlers above.
        /// </summary>
        private void txtTafsili1_5_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili1_5, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili1Description(Convert.ToInt64(txtTafsili1_5.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same first-level lookup for txtTafsili1_6.
        /// </summary>
        private void txtTafsili1_6_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili1_6, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili1Description(Convert.ToInt64(txtTafsili1_6.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same first-level lookup for txtTafsili1_7.
        /// </summary>
        private void txtTafsili1_7_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili1_7, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili1Description(Convert.ToInt64(txtTafsili1_7.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same first-level lookup for txtTafsili1_8.
        /// </summary>
        private void txtTafsili1_8_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili1_8, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili1Description(Convert.ToInt64(txtTafsili1_8.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Second-level lookup like the txtTafsili2_3 handler, except that errors are caught and
        /// ignored here.
        /// </summary>
        private void txtTafsili2_5_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili2_5, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili2Description(Convert.ToInt64(txtTafsili2_5.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Second-level lookup for txtTafsili2_6, with the empty catch.
        /// </summary>
        private void txtTafsili2_6_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili2_6, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili2Description(Convert.ToInt64(txtTafsili2_6.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Second-level lookup for txtTafsili2_7.
        /// </summary>
        private void txtTafsili2_7_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili2_7, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili2Description(Convert.ToInt64(txtTafsili2_7.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Second-level lookup for txtTafsili2_8.
        /// </summary>
        private void txtTafsili2_8_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili2_8, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili2Description(Convert.ToInt64(txtTafsili2_8.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Third-level lookup. A non-numeric Tag produces no tooltip instead of an exception.
        /// </summary>
        private void txtTafsili3_5_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili3_5, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_5.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Third-level lookup for txtTafsili3_6.
        /// </summary>
        private void txtTafsili3_6_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili3_6, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_6.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Third-level lookup for txtTafsili3_7.
        /// </summary>
        private void txtTafsili3_7_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili3_7, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_7.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Third-level lookup for txtTafsili3_8.
        /// </summary>
        private void txtTafsili3_8_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili3_8, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili3Description(Convert.ToInt64(txtTafsili3_8.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fourth-level lookup with the empty catch. A null Tag still gives code 0 rather than an
        /// error.
        /// </summary>
        private void txtTafsili4_5_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili4_5, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_5.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fourth-level lookup for txtTafsili4_6.
        /// </summary>
        private void txtTafsili4_6_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili4_6, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_6.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fourth-level lookup for txtTafsili4_7.
        /// </summary>
        private void txtTafsili4_7_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili4_7, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_7.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fourth-level lookup for txtTafsili4_8.
        /// </summary>
        private void txtTafsili4_8_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili4_8, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili4Description(Convert.ToInt64(txtTafsili4_8.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Second group of product buttons, whose keys carry the "af" prefix; this one records
        /// "afforoosh" before opening the picker.
        /// </summary>
        private void buttonX13_Click(object sender, EventArgs e)
        {
            wichCom = "afforoosh";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Records "afbforoosh" before opening the same "Products" picker.
        /// </summary>
        private void buttonX12_Click(object sender, EventArgs e)
        {
            wichCom = "afbforoosh";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Records "afkharid" before opening the picker.
        /// </summary>
        private void buttonX11_Click(object sender, EventArgs e)
        {
            wichCom = "afkharid";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Records "afbkharid" before opening the picker. The previous wichCom value is overwritten
        /// on every click.
        /// </summary>
        private void buttonX10_Click(object sender, EventArgs e)
        {
            wichCom = "afbkharid";
            Public.CodesSelect selForm1 = new Public.CodesSelect("Products");
            selForm1.ShowDialog();
        }

        /// <summary>
        /// Kol lookup for txtkol9, whose Tag txtMoeen9's handler also reads.
        /// </summary>
        private void txtkol9_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtkol9, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol9.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Kol lookup for txtkol10, which is paired with txtMoeen10.
        /// </summary>
        private void txtkol10_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtkol10, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol10.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Kol lookup for txtkol11, which is paired with txtMoeen11.
        /// </summary>
        private void txtkol11_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtkol11, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol11.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Kol lookup for txtkol12, which is paired with txtMoeen12.
        /// </summary>
        private void txtkol12_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtkol12, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetKolDescription(Convert.ToInt64(txtkol12.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs txtMoeen9's code with txtkol9's code. If txtkol9.Tag is null, the kol code sent is
        /// 0.
        /// </summary>
        private void txtMoeen9_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtMoeen9, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen9.Tag),
                        Convert.ToInt64(txtkol9.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs txtMoeen10 with txtkol10.
        /// </summary>
        private void txtMoeen10_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtMoeen10, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen10.Tag),
                        Convert.ToInt64(txtkol10.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs txtMoeen11 with txtkol11.
        /// </summary>
        private void txtMoeen11_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtMoeen11, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen11.Tag),
                        Convert.ToInt64(txtkol11.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pairs txtMoeen12 with txtkol12. The index of the kol box must match the moeen box, or
        /// the lookup would use another row's kol code.
        /// </summary>
        private void txtMoeen12_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtMoeen12, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetMoeenDescription(Convert.ToInt64(txtMoeen12.Tag),
                        Convert.ToInt64(txtkol12.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// First-level lookup for txtTafsili1_9. Errors leave the box without a new tooltip.
        /// </summary>
        private void txtTafsili1_9_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili1_9, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili1Description(Convert.ToInt64(txtTafsili1_9.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }

        /// <summary>
        /// First-level lookup for txtTafsili1_10, handled the same way as the other first-level
        /// boxes.
        /// </summary>
        private void txtTafsili1_10_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                superTooltip1.SetSuperTooltip(txtTafsili1_10, new SuperTooltipInfo("شرح حساب :", "",
                    Public.Class1.GetTafsili1Description(Convert.ToInt64(txtTafsili1_10.Tag),
                        Public.PublicVars.fpCode),
                    null, null, eTooltipColor.Office2003));
            }
            catch
            {
            }
        }
    }
}
