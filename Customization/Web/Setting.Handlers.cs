/*
 * Event handlers for the settings form. They toggle and colour checkbox rows in several grids, and
 * highlight focused boxes in yellow. They also turn picked colours into hex text, filter the
 * property grid by search text, and mark a property row through its cell Tag. The payment card
 * list is saved by wiping the paymentHavaleh table and re-inserting only the ticked rows of grid5.
 * Factor headers joined with their contacts are loaded into grid6 for a date range, with optional
 * type and transfer filters.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Customization.Web
{
    public partial class Setting : Form
    {
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Only visible rows are unticked and reset to white, so rows hidden by a filter keep
            // their tick and colour.
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (grid1.Rows[i].Visible)
                {
                    grid1["tik", i].Value = false;
                    grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
            }
        }

        private void productSearchBox_Enter(object sender, EventArgs e)
        {
            productSearchBox.BackColor = Color.Yellow;
        }

        private void productSearchBox_Leave(object sender, EventArgs e)
        {
            productSearchBox.BackColor = Color.White;   
        }

        private void grid3_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the tik3 tick of the current row and paints the row yellow when ticked
            // or white when not, then moves the cursor down one row.
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid3.Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(grid3["tik3", grid3.CurrentCell.RowIndex].Value))
                        {
                            grid3["tik3", grid3.CurrentCell.RowIndex].Value = true;
                            grid3.Rows[grid3.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            grid3["tik3", grid3.CurrentCell.RowIndex].Value = false;
                            grid3.Rows[grid3.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                        }

                        // Moving to the next row may fail, for example on a hidden or unusable
                        // cell, and that failure is ignored so the toggle itself still stands.
                        try
                        {
                            // On the last row the cursor stays on that row's group1_3 cell instead
                            // of stepping past the end.
                            if ((grid3.Rows.Count - 1) == grid3.CurrentCell.RowIndex)
                            {
                                grid3.CurrentCell = grid3["group1_3", grid3.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid3.CurrentCell = grid3["group1_3", grid3.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch(Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
            }
        }

        private void grid3_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Repaints the row of the current cell from its tik3 value, which keeps the colour in
            // step when the tick is changed by editing rather than by Space.
            if (Convert.ToBoolean(grid3["tik3", grid3.CurrentCell.RowIndex].Value))
            {
                grid3.Rows[grid3.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
            }
            else
            {
                grid3.Rows[grid3.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
            }
        }

        private void کالاهایانتخابشدهرهبهگروههایخاصیاختصاصبدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Collects the pkWeb key of every ticked grid1 row, hidden rows included, and passes
            // the list with the web connection string to the modal DefineGroups dialog. With
            // nothing ticked the dialog still opens with an empty list.
            List<long> productPKWebList = new List<long>();

            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid1["tik", i].Value))
                {
                    productPKWebList.Add(Convert.ToInt64(grid1["pkWeb", i].Value));
                }
            }
            DefineGroups defineGroups = new DefineGroups(productPKWebList,conStringWeb);
            defineGroups.ShowDialog();
        }

        private void buttonX12_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            textBox11.BackColor = colorDialog1.Color;
            // Masking with 0x00FFFFFF drops the alpha byte and X6 pads to six hex digits. For
            // example, pure red gives ARGB FFFF0000, which becomes FF0000, and pure blue gives
            // 0000FF.
            textBox11.Text = (colorDialog1.Color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }

        private void buttonX13_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            textBox12.BackColor = colorDialog1.Color;
            textBox12.Text = (colorDialog1.Color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }

        private void textBox13_Enter(object sender, EventArgs e)
        {
            textBox13.BackColor = Color.Yellow;
        }

        private void textBox13_Leave(object sender, EventArgs e)
        {
            textBox13.BackColor = Color.White;
        }

        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
        {
            // An empty search box makes every grid4 row visible again.
            if (propertySearchBox.Text == string.Empty)
            {
                for (int i = 0; i < grid4.Rows.Count; i++)
                {
                    grid4.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is ی, every ی in the box is replaced with ي and
                // the caret is put at the end. Setting Text raises TextChanged again, and that
                // second pass filters with the new text. The text now ends in ي, so the
                // replacement does not repeat.
                if (propertySearchBox.Text.Substring(propertySearchBox.Text.Length - 1, 1) == "ی")
                {
                    propertySearchBox.Text = propertySearchBox.Text.Replace("ی", "ي");
                    propertySearchBox.Select(propertySearchBox.Text.Length, 1);
                }
                for (int i = 0; i < grid4.Rows.Count; i++)
                {
                    // A row stays visible if its name4 or value4 text contains the trimmed search
                    // text. String.Contains is ordinal and case-sensitive.
                    if ((Convert.ToString(grid4["name4", i].Value).Contains(propertySearchBox.Text.Trim()))||(Convert.ToString(grid4["value4", i].Value).Contains(propertySearchBox.Text.Trim())))
                    {
                        grid4.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid4.Rows[i].Visible = false;
                    }
                }
            }
        }

        private void propertySearchBox_Enter(object sender, EventArgs e)
        {
            propertySearchBox.BackColor = Color.Yellow;
        }

        private void propertySearchBox_Leave(object sender, EventArgs e)
        {
            propertySearchBox.BackColor = Color.White;
        }

        private void toolStripDropDownButton2_Click(object sender, EventArgs e)
        {
            // The property editor runs modally, and grid4 is reloaded only after it closes so it
            // shows whatever was changed there.
            ProductProperty productProperty = new ProductProperty(conStringWeb);
            productProperty.ShowDialog();
            Grid4_Refresh();
        }

        private void toolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            // The main-property flag lives in the cell Tag as "1" or "0", with the cell painted
            // green or white to match.
            grid4["mainProperty4", grid4.CurrentCell.RowIndex].Tag = "1";
            grid4["mainProperty4", grid4.CurrentCell.RowIndex].Style.BackColor = Color.Green;
        }

        private void اینویژگیراویژگیاصلیکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid4["mainProperty4", grid4.CurrentCell.RowIndex].Tag = "0";
            grid4["mainProperty4", grid4.CurrentCell.RowIndex].Style.BackColor = Color.White;
        }

        private void textBox14_Enter(object sender, EventArgs e)
        {
            textBox14.BackColor = Color.Yellow;
        }

        private void textBox15_Enter(object sender, EventArgs e)
        {
            textBox15.BackColor = Color.Yellow;
        }

        private void textBox15_Leave(object sender, EventArgs e)
        {
            textBox15.BackColor = Color.White;
        }

        private void textBox14_Leave(object sender, EventArgs e)
        {
            textBox14.BackColor = Color.White;
        }

        private void textBox14_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in textBox14 moves focus on to textBox15.
            if (e.KeyCode == Keys.Return)
            {
                textBox15.Focus();
            }
        }

        private void buttonX14_Click(object sender, EventArgs e)
        {
            try
            {
                // Every paymentHavaleh row is deleted first, and the table is then rebuilt from
                // the ticked grid rows. If an insert throws, the loop stops and the error is
                // shown, while the deletion and any inserts made before it remain.
                Public.DBManagement.MainAction.PublicIUDWithConString("delete from paymentHavaleh", conStringWeb);

                if (grid5.Rows.Count > 0)
                {
                    // Moving the current cell ends any cell edit in progress, so the value being
                    // typed is in the grid before the rows are read.
                    grid5.CurrentCell = grid5["bank5", 0];

                    for (int i = 0;i<grid5.Rows.Count; i++)
                    {
                        // Null bank, card and name cells become empty strings so the ToString
                        // calls below cannot throw.
                        if (grid5["bank5", i].Value == null)
                        {
                            grid5["bank5", i].Value = "";
                        }
                        if (grid5["card5", i].Value == null)
                        {
                            grid5["card5", i].Value = "";
                        }
                        if (grid5["name5", i].Value == null)
                        {
                            grid5["name5", i].Value = "";
                        }

                        if (Convert.ToBoolean(grid5["tik5", i].Value))
                        {
                            // Reset clears the fields left from the previous row before this row's
                            // values are set and inserted.
                            Public.DBManagement.MainDB.Web.PaymentHavaleh.Reset();

                            Public.DBManagement.MainDB.Web.PaymentHavaleh.PaymentHavaleh_bank = grid5["bank5", i].Value.ToString();
                            Public.DBManagement.MainDB.Web.PaymentHavaleh.PaymentHavaleh_card = grid5["card5", i].Value.ToString();
                            Public.DBManagement.MainDB.Web.PaymentHavaleh.PaymentHavaleh_name = grid5["name5", i].Value.ToString();
                            // pk5 is converted to a long and stored as the hesabdari key of the
                            // payment record.
                            Public.DBManagement.MainDB.Web.PaymentHavaleh.PaymentHavaleh_hesabdariPK = Convert.ToInt64(grid5["pk5", i].Value);

                            Public.DBManagement.MainDB.Web.PaymentHavaleh.Insert(conStringWeb);
                        }
                    }



                }
                Public.CommonHelpers.SuccessMessage();

            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void حذفکارتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With one row or none, nothing is removed and no question is asked.
            if (grid5.Rows.Count > 1)
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این شماره کارت را حذف کنید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    grid5.Rows.RemoveAt(grid5.CurrentCell.RowIndex);
                }
            }
        }

        private void radDropDownList5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) 
            {
                buttonX15.Focus();
            }
        }

        private void buttonX15_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is emptied first. If the query finds no rows, grid6 stays empty and no
                // success message appears.
                grid6.Rows.Clear();

                string factorTypeQuery = string.Empty;
                // The dropdown Tag chooses the extra SQL condition. A tag other than havaleh or
                // dargah leaves the condition empty, so all factor types are returned. The
                // transfer filter below works the same way on winfactorPK.
                if (radDropDownList5.SelectedItem.Tag.ToString() == "havaleh")
                {
                    factorTypeQuery = " and factortype = 'havaleh'";
                }
                if (radDropDownList5.SelectedItem.Tag.ToString() == "dargah")
                {
                    factorTypeQuery = " and factortype = 'dargah'";
                }

                string winFactorPKQuery = string.Empty;
                if (radDropDownList9.SelectedItem.Tag.ToString() == "transfered")
                {
                    winFactorPKQuery = " and winfactorPK > 0";
                }
                if (radDropDownList9.SelectedItem.Tag.ToString() == "nottransfered")
                {
                    winFactorPKQuery = " and winfactorPK = 0";
                }


                DataTable dt = new DataTable();

                // The date range covers the first day from 00:00:00 to the last day at 23:59:59.
                // Each date passes through ToSqlLiteral before it is placed between quotes in the
                // query text.
                dt = Public.DBManagement.MainAction.PublicSelectWithConString("select contacts.pk as contactPK, factorHeader.pk as factorPK, * from factorHeader inner join contacts on factorHeader.customerPK = contacts.pk where factorHeader.date >= '" + ToSqlLiteral(calendar1.GetDate()) + " 00:00:00' and factorHeader.date <= '" + ToSqlLiteral(calendar2.GetDate()) + " 23:59:59' " + factorTypeQuery + " "+ winFactorPKQuery, conStringWeb);

                if (dt.Rows.Count > 0)                
                {
                    progressBar3.Maximum = dt.Rows.Count;
                    progressBar3.Visible = true;

                    // All grid rows are added in one call, so row i of grid6 lines up with row i
                    // of the DataTable.
                    grid6.Rows.Add(dt.Rows.Count);

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        progressBar3.Value = i;

                        grid6["pk6", i].Value = dt.Rows[i]["factorPK"].ToString();

                        grid6["date6", i].Value = dt.Rows[i]["date"].ToString();
                        // The customer cell shows the contact name and keeps the contact key in
                        // its Tag.
                        grid6["customer6", i].Tag = dt.Rows[i]["contactPK"].ToString();
                        grid6["customer6", i].Value = dt.Rows[i]["name"].ToString();

                        
                        // The Tag keeps the raw finalPrice text, while the displayed value is
                        // formatted by CommonHelpers.money.
                        grid6["totalPrice6", i].Tag = dt.Rows[i]["finalPrice"].ToString();
                        grid6["totalPrice6", i].Value = Public.CommonHelpers.money(dt.Rows[i]["finalPrice"].ToString());

                        // Only havaleh and dargah are mapped to a display label and Tag. Any other
                        // factorType leaves the type6 cell blank.
                        if (dt.Rows[i]["factorType"].ToString() == "havaleh")
                        {
                            grid6["type6", i].Value = "حواله";
                            grid6["type6", i].Tag = "havaleh";
                        }
                        if (dt.Rows[i]["factorType"].ToString() == "dargah")
                        {
                            grid6["type6", i].Value = "درگاه بانکی";
                            grid6["type6", i].Tag = "dargah";

                        }

                        grid6["fish6", i].Value = dt.Rows[i]["fish"].ToString();


                        
                    }

                    

                    progressBar3.Visible = false;

                    Public.CommonHelpers.SuccessMessage();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private static string ToSqlLiteral(object value)
        {
            // Quotes are doubled so the value can sit inside a quoted SQL literal, for example
            // O'Neil becomes O''Neil. A null value yields an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
