/*
 * Lets the user raise or lower the stock quantity of the depot row selected in grid3, for the
 * product selected in grid1, and logs each change as a new row in avaleDoreHistory. Pressing Enter
 * in the adjustment panel reads the amount from nTextBox9 and the direction from groupPanel4.Tag
 * ("+" or "-"). It then updates the row's quantity cell, keeping the raw number in Tag and the
 * Class1.money text in Value, and hides the panel. Showing the panel clears its inputs. F5 in
 * grid3 opens ArzSelect, then copies the static arzPK and arzName into the row's arz cell.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using NumericTextBox;
using DevComponents.DotNetBar;
using Public;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        void textBox6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The old Tag and Value are kept so the catch block can put the cell back if a
                // later step throws.
                object oldQuantityTag = null;
                object oldQuantityValue = null;
                bool quantityRead = false;
                try
                {
                    // An empty or unparsable amount throws here, before quantityRead is set, so
                    // the catch shows nothing and the panel stays open. An amount of zero or less
                    // skips both branches but still hides the panel.
                    if (Convert.ToDouble(nTextBox9.SimpleText) > 0)
                    {
                        oldQuantityTag = grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Tag;
                        oldQuantityValue = grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value;
                        quantityRead = true;
                        if (groupPanel4.Tag.ToString() == "-")
                        {
                            // Tag gets the unrounded difference and Value the formatted one, e.g.
                            // 10 - 3 gives Tag 7 and Value money(7).
                            grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Tag = Convert.ToDouble(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value) - Convert.ToDouble(nTextBox9.SimpleText);
                            grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value = Class1.money(Convert.ToDouble(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value) - Convert.ToDouble(nTextBox9.SimpleText)).ToString();

                            // The result is clamped at zero, e.g. 2 - 5 = -3 sets both to "0", yet
                            // the history row below still records "-5".
                            if (Convert.ToDouble(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value) < 0)
                            {
                                grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Tag = "0";
                                grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value = "0";
                            }


                            DataRow dr = avaleDoreHistory.NewRow();
                            // The typed text is stored with a sign prefix, so the history keeps
                            // the requested change, not the applied one.
                            dr["quantity"] = "-" + nTextBox9.SimpleText;
                            dr["price"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag);
                            dr["date"] = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
                            dr["userPK"] = PublicVars.userPK;
                            dr["depoPK"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value);
                            dr["description"] = textBox8.Text.Trim();
                            dr["productPK"] = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                            dr["arzPK"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag);
                            // Grouping commas are stripped from the displayed values before
                            // parsing.
                            dr["arzPrice"] = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", ""));
                            dr["uniqPriceArzi"] = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
                            // The row is added last, so a failure while filling it leaves nothing
                            // in the table, and the catch restores the quantity.
                            avaleDoreHistory.Rows.Add(dr);
                        }
                        // If Tag is neither "+" nor "-", nothing changes but the panel is still
                        // hidden.
                        if (groupPanel4.Tag.ToString() == "+")
                        {
                            grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Tag = Convert.ToDouble(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value) + Convert.ToDouble(nTextBox9.SimpleText);
                            grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value = Class1.money(Convert.ToDouble(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value) + Convert.ToDouble(nTextBox9.SimpleText)).ToString();

                            DataRow dr = avaleDoreHistory.NewRow();
                            dr["quantity"] = "+" + nTextBox9.SimpleText;
                            dr["price"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["price"].Tag);
                            dr["date"] = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
                            dr["userPK"] = PublicVars.userPK;
                            dr["depoPK"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["pk"].Value);
                            dr["description"] = textBox8.Text.Trim();
                            dr["productPK"] = Convert.ToInt64(grid1.Rows[grid1.CurrentRow.Index].Cells["pk"].Value);
                            dr["arzPK"] = Convert.ToInt64(grid3.Rows[grid3.CurrentRow.Index].Cells["arz"].Tag);
                            dr["arzPrice"] = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["arzPrice"].Value.ToString().Replace(",", ""));
                            dr["uniqPriceArzi"] = Convert.ToDouble(grid3.Rows[grid3.CurrentRow.Index].Cells["uniqPriceArzi"].Value.ToString().Replace(",", ""));
                            avaleDoreHistory.Rows.Add(dr);
                        }

                    }
                    // This is reached only when no exception occurred.
                    groupPanel4.Visible = false;
                    grid3.Focus();
                }
                catch (Exception ex)
                {
                    if (quantityRead)
                    {
                        grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Tag = oldQuantityTag;
                        grid3.Rows[grid3.CurrentCell.RowIndex].Cells["quantity"].Value = oldQuantityValue;
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }



            }



        }

        /// <summary>
        /// Opens the history dialog for the current product pk and depot pk. Any exception, such as
        /// having no current row, is swallowed.
        /// </summary>
        void toolStripButton16_Click(object sender, EventArgs e)
        {
            try
            {
                AvaleDoreQuantityHistory f = new AvaleDoreQuantityHistory(Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["pk"].Value), Convert.ToInt64(grid3.Rows[grid3.CurrentCell.RowIndex].Cells["pk"].Value));
                f.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Acts only when groupPanel4 is visible, so each new adjustment starts with an empty
        /// amount and description.
        /// </summary>
        void groupPanel3_VisibleChanged(object sender, EventArgs e)
        {
            if (groupPanel4.Visible)
            {
                nTextBox9.Text = string.Empty;
                textBox8.Text = string.Empty;
                nTextBox9.Focus();

            }
        }



        /// <summary>
        /// These are static, so they keep their last values across instances and across F5 presses,
        /// starting at 0 and null.
        /// </summary>
        public static long arzPK = 0;
        public static string arzName = null;

        void grid3_KeyDown(object sender, KeyEventArgs e)
        {
            // Both checks test Oemplus, so one plus key press clicks toolStripDropDownButton1 and
            // then toolStripButton15.
            if (e.KeyCode == Keys.Oemplus)
            {
                toolStripDropDownButton1.PerformClick();
            }
            if (e.KeyCode == Keys.Oemplus)
            {
                toolStripButton15.PerformClick();
            }
            if (e.KeyCode == Keys.F5)
            {
                ArzSelect s = new ArzSelect("productsavaledore");
                s.ShowDialog();
                // These are copied whether or not the dialog changed them, so an unchanged pair
                // writes the previous selection again.
                grid3.Rows[grid3.CurrentCell.RowIndex].Cells["arz"].Tag = arzPK;
                grid3.Rows[grid3.CurrentCell.RowIndex].Cells["arz"].Value = arzName;
            }
        }

        /// <summary>
        /// Frees the designer's components container before the base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
