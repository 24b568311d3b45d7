/*
 * Builds and saves production orders: the user picks a final product through a search dialog,
 * picks one of its formulas listed in grid2, and grid1 is filled with that formula's materials and
 * substitutes, scaled from the formula batch to the ordered amount. Grid2_Select and GetInfo both
 * end by calling MojoodiCalc, CalcAction and CalcBTS in that order, because each step reads Tag
 * values the one before it wrote. Row colours hold the selection state: green marks the row chosen
 * for a material group and red marks a group left uncovered, and both costing and saving read
 * those colours. Other dialogs hand their choices back through the public static fields, which the
 * Activated and F5 handlers read and then reset. Saving inserts or updates the header and body
 * rows, writes a history entry and posts documents through SodooreAsnad.Tolid with shenavarTbl1,
 * while delete removes the rows and the type-64 postings; both end by resetting the form to a new
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Public;
using Public.DBManagement;
using Reports.Cardex;
using Reports.BTS;
using Public.DBManagement.MainDB;
using WindowsFormsControlLibrary1;

namespace Tolid
{
    public partial class TolidDastoor : Form
    {

        /// <summary>
        /// These four static fields are read together in the Activated handler, where only
        /// productPK decides whether a product is pending. The other three are used only to build
        /// the text of textBox2. Being static, they are shared by every instance of this form.
        /// </summary>
        public static string productCode = string.Empty;
        public static string productName = string.Empty;
        public static string serialNo = string.Empty;
        /// <summary>
        /// productPK is kept as a string. The Activated handler guards null and empty values but
        /// then runs Convert.ToInt64 on it, so it must hold digits. After use it is set to "0"
        /// rather than emptied, and "0" is read as no pending product.
        /// </summary>
        public static string productPK = string.Empty;
        /// <summary>
        /// Shared with the shenavar dialog, which receives this table directly.
        /// </summary>
        public static DataTable shenavarTbl1 = new DataTable();
        /// <summary>
        /// Set by the warehouse search and read by the F5 handler. It is zeroed after each use.
        /// </summary>
        public static Int64 depoPK = 0;

        /// <summary>
        /// Set by the order list before this form is activated. It is read and then cleared in the
        /// Activated handler.
        /// </summary>
        public static Int64 sanadPK = 0;
        /// <summary>
        /// Holds the pk of the order loaded for editing, or 0 after a reset. GetInfo reads the
        /// header and body rows by it, and the edit branch of save and the delete handler use it in
        /// their WHERE clauses, so it must stay set while that order is on screen.
        /// </summary>
        static Int64 sanadPK1 = 0;

        /// <summary>
        /// The code the order had when it was loaded. Edit checks uniqueness only if the code
        /// differs from it.
        /// </summary>
        Int64 firstCode = 0;
        /// <summary>
        /// Holds either "new", set by toolStripButton1_Click, or "edit", set in the Activated
        /// handler. The save handler uses it to choose the rights check, the uniqueness check and
        /// whether to insert or update. While it is still empty, before Shown resets the form, none
        /// of those status branches run.
        /// </summary>
        string status = string.Empty;
        /// <summary>
        /// The batch size of the selected formula. All required amounts are scaled by ordered
        /// amount / formuleQuantity.
        /// </summary>
        Double formuleQuantity = 0;

        public TolidDastoor()
        {
            
             // Nothing else is prepared here. The warehouse list is filled on Load, and the Shown
             // handler resets the form to a new order.
             InitializeComponent();
        }

        /// <summary>
        /// Stock is counted from "1300/01/01" up to the chosen date, which takes in the whole
        /// history before the order. It does nothing until a final product and an amount are set.
        /// </summary>
        private void MojoodiCalc()
        {
            // The three nested checks guard the Convert.ToInt64 below. A null or empty Tag ends
            // the method without an exception, and a pk of 0 or less means no final product has
            // been chosen, so the stock cells keep their old values.
            if (textBox2.Tag != null)
            {
                if (textBox2.Tag.ToString() != string.Empty)
                {
                    if (Convert.ToInt64(textBox2.Tag) > 0)
                    {
                        // Only the raw Text is tested here, while other methods read SimpleText.
                        // Any non-empty text, including the "0" set by a reset, lets the loop run.
                        if (nTextBox1.Text != string.Empty)
                        {
                            // Maximum is raised to the row count before the loop, because
                            // assigning progressBar1.Value an index above Maximum would throw. The
                            // bar's visibility is left to the caller.
                            progressBar1.Maximum = grid1.Rows.Count;

                            for (int i = 0; i < grid1.Rows.Count; i++)
                            {
                                progressBar1.Value = i;

                                // Main rows carry a positive product Tag and substitutes carry
                                // "0", so for each row only one of the two lookups below runs.
                                // Convert.ToInt64 turns a null Tag into 0, so rows without a Tag
                                // are skipped as well.
                                if (Convert.ToInt64(grid1["product", i].Tag) > 0)
                                {
                                    // The result goes in the Tag for comparisons, and the same
                                    // value is shown in the cell.
                                    grid1["mojood", i].Tag = Cardex.CardexQuick(Convert.ToInt64(grid1["depo", i].Tag), Convert.ToInt64(grid1["product", i].Tag), "1300/01/01", calendar1.GetDate(), PublicVars.fpCode);
                                    grid1["mojood", i].Value = grid1["mojood", i].Tag;
                                }

                                // Substitute rows keep their figures in the parallel columns
                                // depo2, product2 and mojood2, and CalcActionReplace later
                                // compares mojood2 with littleUnitQuantity2.
                                if (Convert.ToInt64(grid1["product2", i].Tag) > 0)
                                {
                                    // Each row makes its own CardexQuick call with its own
                                    // warehouse, so a grid of n rows makes up to n calls. The
                                    // upper bound is the date alone, without the time.
                                    grid1["mojood2", i].Tag = Cardex.CardexQuick(Convert.ToInt64(grid1["depo2", i].Tag), Convert.ToInt64(grid1["product2", i].Tag), "1300/01/01", calendar1.GetDate(), PublicVars.fpCode);
                                    grid1["mojood2", i].Value = grid1["mojood2", i].Tag;
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the FactorVazn group of shenavarTbl1 from scratch: the old items are removed,
        /// then the product warehouse and every warehouse used by the grid rows are added. The save
        /// handler and the shenavar dialog call it first, so the table matches the grid.
        /// </summary>
        private void SetShenavarElements()
        {
            try
            {
                // A new Class1 instance provides the two instance methods. Each call returns a
                // table that replaces shenavarTbl1, so after each step the static field holds the
                // latest returned table.
                Public.Class1 C = new Public.Class1();
                // Starting from an empty FactorVazn group is needed because the grid's warehouses
                // can change between rebuilds through F5 or a new formula. Without this step,
                // warehouses no longer used by any row would stay in the table and reach the
                // posted documents.
                shenavarTbl1 = C.UnTikaShenavarGroupItems(shenavarTbl1, Public.Class1.ShenavarGroups.FactorVazn);

                // SelectedIndex -1 means no product warehouse is chosen, and then only the grid's
                // warehouses are added. The shenavar dialog can reach this point with nothing
                // selected, while the save handler refuses that case only after this rebuild has
                // already run.
                if (radDropDownList1.SelectedIndex != -1)
                {
                    // The item's Tag holds the warehouse pk as a string, as set in Rad1_Refresh,
                    // so Convert.ToInt64 parses it here. The item's Text is passed as the display
                    // name.
                    shenavarTbl1 = C.AddanItemToShenavar(shenavarTbl1, Public.Class1.ShenavarGroups.FactorVazn, radDropDownList1.SelectedItem.Text.Trim(), Convert.ToInt64(radDropDownList1.SelectedItem.Tag));
                }

                // With no rows, only the product warehouse is added.
                if (grid1.Rows.Count > 0)
                {
                    foreach (DataGridViewRow dr in grid1.Rows)
                    {
                        // The depo Value is the warehouse name, not its pk. A DBNull name from the
                        // left join in GetInfo becomes an empty string through ToString, so such
                        // rows are skipped rather than added with a blank name.
                        if (dr.Cells["depo"].Value != null)
                        {
                            if (dr.Cells["depo"].Value.ToString() != string.Empty)
                            {
                                if (dr.Cells["depo"].Value.ToString() != "0")
                                {
                                    // The name goes in as the item text and the pk from the cell
                                    // Tag as its id. A warehouse used on several rows is passed
                                    // once for each of those rows.
                                    shenavarTbl1 = C.AddanItemToShenavar(shenavarTbl1, Public.Class1.ShenavarGroups.FactorVazn, dr.Cells["depo"].Value.ToString(), Convert.ToInt64(dr.Cells["depo"].Tag));
                                }
                            }
                        }

                        // Both warehouse columns are read on every row. Main rows supply depo and
                        // substitute rows supply depo2, and the unused column of each kind is
                        // null, which the first check skips.
                        if (dr.Cells["depo2"].Value != null)
                        {
                            if (dr.Cells["depo2"].Value.ToString() != string.Empty)
                            {
                                if (dr.Cells["depo2"].Value.ToString() != "0")
                                {
                                    shenavarTbl1 = C.AddanItemToShenavar(shenavarTbl1, Public.Class1.ShenavarGroups.FactorVazn, dr.Cells["depo2"].Value.ToString(), Convert.ToInt64(dr.Cells["depo2"].Tag));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown and swallowed, so callers such as the save handler go on with
                // a table that may only be partly rebuilt.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Walks the substitute rows under rowIndex in priority order. It stops at the next main
        /// row. The first substitute whose stock covers its need becomes the chosen one: its row
        /// turns green and the main row's red is cleared. Substitutes tried before it get
        /// finalQuantity 0.
        /// </summary>
        private void CalcActionReplace(int rowIndex)
        {
            // isfound records whether any substitute of this group was chosen, and after the loop
            // it decides whether the main row is turned red.
            bool isfound = false;
            // The walk starts on the row right after the main row, because Grid2_Select and
            // GetInfo place a line's substitutes directly below it, in priority order.
            for (int i = rowIndex + 1; i < grid1.Rows.Count; i++)
            {
                if (Convert.ToInt64(grid1["product", i].Tag) > 0)
                {
                    break;
                }
                // Its condition is the same as the check above, so it never adds a case.
                if (Convert.ToInt64(grid1["product", i].Tag) > 0 && Convert.ToInt64(grid1["product", i].Tag) > 0)
                {
                    break;
                }

                // Need and stock are both in the converted little unit. Example: a substitute that
                // needs 12 with 15 in stock is chosen and the walk ends; one that needs 12 with 10
                // in stock is reset and the next priority is tried.
                if (Convert.ToDouble(grid1["littleUnitQuantity2", i].Tag) <= Convert.ToDouble(grid1["mojood2", i].Tag))
                {
                    // The substitute's full need becomes its final amount. The main row's
                    // finalQuantity is not touched here, so it keeps whatever value it held
                    // before.
                    grid1["finalQuantity", i].Tag = grid1["littleUnitQuantity2", i].Tag;
                    grid1["finalQuantity", i].Value = grid1["finalQuantity", i].Tag;
                    grid1.Rows[i].DefaultCellStyle.BackColor = Color.LightGreen;
                    // The main row goes white rather than green, so CalcTotalBTS costs the
                    // substitute instead of the main material and the save handler stores the main
                    // row with accepted 0.
                    grid1.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
                    isfound = true;
                    // Only the first covering substitute is taken. Substitutes below it in the
                    // group keep their previous colour and final amount.
                    break;
                }
                else
                {
                    // A substitute that falls short is set back to white with a zero final amount,
                    // which also clears any earlier choice of it, for example one made through the
                    // context menu.
                    grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    grid1["finalQuantity", i].Tag = "0";
                    grid1["finalQuantity", i].Value = grid1["finalQuantity", i].Tag;
                }
            }

            // When no substitute covers the need, the main row stays red. The save handler refuses
            // to save while any row is red.
            if (isfound == false)
            {
                grid1.Rows[rowIndex].DefaultCellStyle.BackColor = Color.Red;
            }
        }

        /// <summary>
        /// Sets each main row's finalQuantity when its stock covers the need. Only rows with
        /// accepted "1" are turned green. A short row is marked red and handed to
        /// CalcActionReplace.
        /// </summary>
        private void CalcAction()
        {
            // Every row is visited, but only main rows are judged here. Substitute rows are
            // handled only through CalcActionReplace, when their main row falls short.
            for (int pRow = 0; pRow < grid1.Rows.Count; pRow++)
            {
                // The null and empty checks keep Convert.ToInt64 from throwing on rows whose
                // product Tag was never set.
                if (grid1["product", pRow].Tag != null)
                {
                    if (grid1["product", pRow].Tag.ToString() != string.Empty)
                    {
                            if (Convert.ToInt64(grid1["product", pRow].Tag) > 0)
                            {
                                // Stock and need are compared in the same little unit. mojood
                                // comes from MojoodiCalc, so this must run after it.
                                if (Convert.ToDouble(grid1["littleUnitQuantity", pRow].Tag) <= Convert.ToDouble(grid1["mojood", pRow].Tag))
                                {
                                    // The final amount is the whole need, not the stock. Example:
                                    // a need of 10 with 12 in stock gives finalQuantity 10.
                                    grid1["finalQuantity", pRow].Tag = Convert.ToDouble(grid1["littleUnitQuantity", pRow].Tag);
                                    grid1["finalQuantity", pRow].Value = Convert.ToDouble(grid1["littleUnitQuantity", pRow].Tag);
                                    // accepted is "1" on main rows built by Grid2_Select. In
                                    // GetInfo it holds the stored flag, so a main row stored as
                                    // not accepted keeps its current colour even when its stock
                                    // now covers the need. The cell Value must not be null,
                                    // because ToString is called on it.
                                    if (grid1["accepted", pRow].Value.ToString() == "1")
                                    {
                                        grid1.Rows[pRow].DefaultCellStyle.BackColor = Color.LightGreen;
                                    }
                                }
                                else
                                {
                                    // The row is marked red first, and CalcActionReplace may clear
                                    // it again when one of its substitutes covers the need.
                                    grid1.Rows[pRow].DefaultCellStyle.BackColor = Color.Red;
                                    try
                                    {
                                        // A short main material falls back to its substitutes only
                                        // when the next row is a substitute (product Tag "0"). On
                                        // the last row the index pRow + 1 throws, and the empty
                                        // catch swallows it, so that row stays red.
                                        if (grid1["product", pRow + 1].Tag.ToString() == "0")
                                        {
                                            CalcActionReplace(pRow);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one item per warehouse of the current fiscal period, with the name as both Value
        /// and Text. Items are appended and the list is never cleared, and in this class it runs
        /// only from Load, so each warehouse is listed once.
        /// </summary>
        private void Rad1_Refresh()
        {
            DataTable dt = new DataTable();
            // Lists only the warehouses of the current fiscal period. The item Tag holds the pk as
            // a string, and later lookups compare against that string.
            dt = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode);
            // With no warehouse rows the list stays empty, and the save handler then stops at its
            // warehouse check.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Telerik.WinControls.UI.RadListDataItem RLD = new Telerik.WinControls.UI.RadListDataItem();
                    RLD.Value = dt.Rows[i]["name"].ToString();
                    RLD.Text = dt.Rows[i]["name"].ToString();
                    RLD.Tag = dt.Rows[i]["pk"].ToString();
                    radDropDownList1.Items.Add(RLD);
                }
            }
        }

        /// <summary>
        /// Costing counts only green rows, meaning the chosen material of each group. Example: two
        /// chosen rows with btsProduct 300 and 200 in a batch of 1 give 500 per unit, and an order
        /// of 4 gives 2000 in label8.
        /// </summary>
        private void CalcTotalBTS()
        {
            // The sum is a cost per formula batch, because CalcBTS builds btsProduct from each
            // row's per-batch base amount.
            double sumBts = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                // Colour is the only selection signal read here, so CalcAction, CalcActionReplace
                // or the context-menu choice must have run first. Rows left white or red add
                // nothing to the sum.
                if (grid1.Rows[i].DefaultCellStyle.BackColor == Color.LightGreen)
                {
                    if (grid1["btsProduct", i].Tag != null)
                    {
                        if (grid1["btsProduct", i].Tag.ToString() != string.Empty)
                        {
                            if (grid1["btsProduct", i].Tag.ToString() != "0")
                            {
                                sumBts = sumBts + Convert.ToDouble(grid1["btsProduct", i].Tag);
                            }
                        }
                    }
                }
            }
            // Dividing by the batch size turns the batch cost into a cost per unit. Example: a sum
            // of 500 over a batch of 10 gives 50. With formuleQuantity 0, as after a reset, the
            // double division gives infinity or NaN instead of throwing, and that value is what
            // gets formatted.
            label7.Tag = sumBts / formuleQuantity;
            label7.Text = Class1.money(label7.Tag.ToString());

            // The caption uses the ordered amount text, which is the same value label8 multiplies
            // by below.
            label9.Text = "بهای تمام شده " + nTextBox1.SimpleText + " واحد کالا";

            // label8 is the per-unit cost times the ordered amount. It reads label7.Tag, so the
            // sum must be stored first.
            label8.Tag = Convert.ToDouble(label7.Tag) * Convert.ToDouble(nTextBox1.SimpleText);
            label8.Text = Class1.money(label8.Tag.ToString());

        }

        /// <summary>
        /// Prices each row at the latest averagePrice from BTSCalc, up to the order's date and
        /// time. btsProduct is the price times the amount per formula batch. btsTotal is the price
        /// times the scaled amount needed.
        /// </summary>
        private void CalcBTS()
        {
            // The three-column input table is built once and reused for every grid row. Each
            // BTSCalc call gets a product pk, a warehouse pk and an empty btsType.
            DataTable dtNewRow = new DataTable();
            dtNewRow.Columns.Add("productPK", typeof(long));
            dtNewRow.Columns.Add("depoPK", typeof(long));
            dtNewRow.Columns.Add("btsType", typeof(string));
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                // The bts Tag is zeroed first, so a row with no cost data does not keep a price
                // from an earlier run.
                grid1["bts", i].Tag = 0;
                // The same three guards as elsewhere: a null, empty or "0" product Tag skips the
                // main block, and that is how substitute rows fall through to the product2 block
                // below.
                if (grid1["product", i].Tag != null)
                {
                    if (grid1["product", i].Tag.ToString() != string.Empty)
                    {
                        if (grid1["product", i].Tag.ToString() != "0")
                        {
                            DataRow dr = dtNewRow.NewRow();
                            dr["productPK"] = grid1["product", i].Tag;
                            dr["depoPK"] = grid1["depo", i].Tag;
                            // btsType is given an empty string, and the last BTSCalc argument is
                            // empty as well.
                            dr["btsType"] = string.Empty;
                            dtNewRow.Rows.Add(dr);

                            // A new BTS object is made for each product, so pricing n rows takes
                            // up to n separate BTSCalc calls.
                            Reports.BTS.BTS bts = new Reports.BTS.BTS();
                            // Unlike MojoodiCalc, the upper bound passed here is the order date
                            // plus the time from time21.
                            DataTable dtBTS = bts.BTSCalc(dtNewRow, "1300/01/01", calendar1.GetDate() + " " + time21.GetTime(), PublicVars.fpCode, "");
                            if (dtBTS.Rows.Count > 0)
                            {
                                // The last row of the BTSCalc result is taken as the current
                                // average price.
                                grid1["bts", i].Tag = dtBTS.Rows[dtBTS.Rows.Count - 1]["averagePrice"];
                                grid1["bts", i].Value = Class1.money(dtBTS.Rows[dtBTS.Rows.Count - 1]["averagePrice"].ToString());
                                // btsProduct prices the per-batch amount. Example: an averagePrice
                                // of 25 with baseQuantity 4 gives 100. baseQuantity holds the
                                // formula amount as text after Grid2_Select, or a double
                                // recomputed by GetInfo.
                                grid1["btsProduct", i].Tag = Convert.ToDouble(grid1["bts", i].Tag) * Convert.ToDouble(grid1["baseQuantity", i].Value);
                                grid1["btsProduct", i].Value = Class1.money(grid1["btsProduct", i].Tag.ToString());
                                // btsTotal prices the scaled need taken from the
                                // littleUnitQuantity Tag. Example: an averagePrice of 25 with a
                                // need of 10 gives 250.
                                grid1["btsTotal", i].Tag = Convert.ToDouble(grid1["bts", i].Tag) * Convert.ToDouble(grid1["littleUnitQuantity", i].Tag);
                                grid1["btsTotal", i].Value = Class1.money(grid1["btsTotal", i].Tag.ToString());

                            }
                        }
                    }
                }
                // The one-row input table is cleared between calls, so each BTSCalc call sees only
                // one product.
                dtNewRow.Rows.Clear();

                // The substitute block mirrors the main block, reading product2, depo2,
                // baseQuantity2 and littleUnitQuantity2 in their place.
                if (grid1["product2", i].Tag != null)
                {
                    if (grid1["product2", i].Tag.ToString() != string.Empty)
                    {
                        if (grid1["product2", i].Tag.ToString() != "0")
                        {
                            DataRow dr = dtNewRow.NewRow();
                            dr["productPK"] = grid1["product2", i].Tag;
                            dr["depoPK"] = grid1["depo2", i].Tag;
                            dr["btsType"] = string.Empty;
                            dtNewRow.Rows.Add(dr);

                            Reports.BTS.BTS bts = new Reports.BTS.BTS();
                            DataTable dtBTS = bts.BTSCalc(dtNewRow, "1300/01/01", calendar1.GetDate() + " " + time21.GetTime(), PublicVars.fpCode, "");
                            if (dtBTS.Rows.Count > 0)
                            {
                                // A substitute row writes into the same bts, btsProduct and
                                // btsTotal cells as a main row. Only one of the two blocks runs
                                // for a row, because the other product Tag is "0".
                                grid1["bts", i].Tag = dtBTS.Rows[dtBTS.Rows.Count - 1]["averagePrice"];
                                grid1["bts", i].Value = Class1.money(dtBTS.Rows[dtBTS.Rows.Count - 1]["averagePrice"].ToString());
                                grid1["btsProduct", i].Tag = Convert.ToDouble(grid1["bts", i].Tag) * Convert.ToDouble(grid1["baseQuantity2", i].Value);
                                grid1["btsProduct", i].Value = Class1.money(grid1["btsProduct", i].Tag.ToString());
                                grid1["btsTotal", i].Tag = Convert.ToDouble(grid1["bts", i].Tag) * Convert.ToDouble(grid1["littleUnitQuantity2", i].Tag);
                                grid1["btsTotal", i].Value = Class1.money(grid1["btsTotal", i].Tag.ToString());
                            }
                        }
                    }
                }

            }

            // The total is computed once, after all rows are priced, so it reflects the row
            // colours as they are at this point.
            CalcTotalBTS();

        }

        private void TolidDastoor_Load(object sender, EventArgs e)
        {
            // Without the "toliddastoor" access right the form shows a message and closes. For a
            // user who has the right, the empty true branch does nothing, and setup continues
            // below.
            if (Class1.HasAccess("toliddastoor") == true)
            {

            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The return after Close stops the title and the warehouse list from being set up
                // on a form that is closing.
                this.Close();
                return;
            }

            // The fiscal period name and the user name are appended to the form's title.
            this.Text = this.Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;

            this.WindowState = FormWindowState.Maximized;
            // Grid2_Select and GetInfo both match warehouse items by Tag, so the list has to be
            // filled here, before either of them runs.
            Rad1_Refresh();
        }

        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            // Yellow marks the field that has focus, and the matching Leave handler sets it back
            // to white. The amount field follows the same pattern.
            nTextBox5.BackColor = Color.Yellow;
        }

        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.Yellow;
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
        }

        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            nTextBox5.BackColor = Color.White;
        }

        private void nTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter on the code field moves to the product search button. With Enter on the
                // amount field moving to grid2, this gives a keyboard path through the form.
                buttonX1.Focus();
            }
        }

        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Once on grid2, Enter runs Grid2_Select through grid2_KeyDown.
                grid2.Focus();
            }
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // The search is limited to product type 1, and the list is passed to ProductSearch1
            // together with the form key "toliddastoor".
            List<int> productTypesArray = new List<int>();
            productTypesArray.Add(1);
            ProductSearch1 P = new ProductSearch1("toliddastoor", productTypesArray);
            // The dialog is modal. When it closes and this form is active again, the Activated
            // handler reads the static product fields.
            P.ShowDialog();
            // Focus moves to the amount field, so the amount can be typed right after a product is
            // chosen.
            nTextBox1.Focus();
        }
            
        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter on the date moves to the time control.
                time21.Focus();
            }
        }

        /// <summary>
        /// The list dialog and the product search pass their choice back through the static fields
        /// sanadPK and productPK. They are reset after use, so activating the form again does not
        /// reload.
        /// </summary>
        private void TolidDastoor_Activated(object sender, EventArgs e)
        {
            // The order is handled before the product fields. If both are pending, the product
            // branch below runs after GetInfo, replaces the loaded product and clears grid1
            // through GetFormule.
            if (sanadPK != 0)
            {
                // sanadPK1 keeps the loaded order's pk for saving and deleting after the static
                // sanadPK is cleared.
                sanadPK1 = sanadPK;
                status = "edit";
                // GetInfo reads sanadPK1 to build its queries, so the copy above has to happen
                // before this call.
                GetInfo();

                // In edit mode the product, amount and formula stay fixed. Only the rows already
                // stored are updated on save.
                grid2.Enabled = false;
                nTextBox1.Enabled = false;
                buttonX1.Enabled = false;

                // Clearing sanadPK stops a later activation, such as returning from any other
                // dialog, from reloading the order and discarding edits made since.
                sanadPK = 0;
            }


            // productPK is a string. The null and empty checks guard Convert.ToInt64, and "0", the
            // value it is reset to, counts as no pending product.
            if (productPK != null)
            {
                if (productPK != string.Empty)
                {
                    if (Convert.ToInt64(productPK) != 0)
                    {
                        // textBox2.Tag keeps the final product's pk as a string. MojoodiCalc,
                        // GetFormule and the save handler read it from there, while the Text is
                        // only for display.
                        textBox2.Tag = productPK;
                        textBox2.Text = productCode + " " + productName + " " + serialNo;
                        // GetFormule lists the new product's formulas and empties grid1, so a
                        // formula has to be picked again before stock and cost are shown.
                        GetFormule();

                        productPK = "0";
                        productCode = string.Empty;
                        productName = string.Empty;
                        serialNo = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the form to a new order. The next code is maxNumber of the code column. The
        /// form's Shown handler and every successful save or delete end here.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            status = "new";
            // Only the rows are cleared, so the shared table object stays the same one that the
            // shenavar dialog may receive.
            shenavarTbl1.Rows.Clear();
            // Zeroing sanadPK1 means no loaded order is referenced any more, which matters because
            // delete and the edit branch of save use it in their WHERE clauses.
            sanadPK1 = 0;
            // formuleQuantity stays 0 until a formula is picked. CalcTotalBTS and the scaling in
            // Grid2_Select divide by it.
            formuleQuantity = 0;
            // An empty Tag makes MojoodiCalc and GetFormule do nothing until a product is chosen
            // again.
            textBox2.Tag = string.Empty;
            textBox2.Text = string.Empty;
            // The amount goes back to "0", which Grid2_Select rejects, so an amount has to be
            // entered before a formula can be picked.
            nTextBox1.Text = "0";
            nTextBox5.Text = (Class1.maxNumber("code", "tolidDastoorHeader", PublicVars.fpCode)).ToString();
            // Date and time are set to the current values given by Class1, which MojoodiCalc and
            // CalcBTS then use as their upper bound.
            calendar1.SetDate(Class1.GetCurrentDate());
            time21.SetTime(Class1.GetCurrentTime());
            grid2.Rows.Clear();
            // The three controls that edit mode locks are unlocked again for a new order.
            grid2.Enabled = true;
            nTextBox1.Enabled = true;
            buttonX1.Enabled = true;
            grid1.Rows.Clear();

            // Only the label texts are reset. label7.Tag and label8.Tag keep their last values
            // until CalcTotalBTS runs again.
            label7.Text = "0";
            label8.Text = "0";

            // Focus and selection go to the code field, so typing replaces the proposed number.
            nTextBox5.Focus();
            nTextBox5.SelectAll();
        }

        /// <summary>
        /// Returns every column of the products row with the given pk, or an empty table if there
        /// is none. Both callers read Rows[0] directly, so a missing product throws there and is
        /// reported by Grid2_Select's catch.
        /// </summary>
        DataTable GetProductInfo(Int64 productPK)
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from products where pk = " + productPK);
            return dt;
        }

        /// <summary>
        /// Picks a formula and builds the grid. Its steps must run in this order: choose the
        /// warehouse, read the batch size, load the rows, then MojoodiCalc, CalcAction and CalcBTS,
        /// because each one reads what the previous one wrote.
        /// </summary>
        private void Grid2_Select()
        {
            // Any exception, such as a product with no scale row, ends the build with a message.
            // Rows added before the error stay in grid1, and the stock and cost steps below do not
            // run.
            try
            {
                // A zero amount is rejected here, because every scaled quantity would be 0.
                if (Convert.ToDouble(nTextBox1.SimpleText) == 0)
                {
                    MessageBox.Show("لطفا مقدار را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    nTextBox1.Focus();
                    return;
                }

                // If no item's Tag matches the formula's warehouse, the current selection is left
                // as it was. The formula row is read from grid2.CurrentCell, which has to be set.
                for (int i = 0; i < radDropDownList1.Items.Count; i++)
                {
                    // Sets the product warehouse to the formula's own warehouse by matching the
                    // item Tag.
                    if (radDropDownList1.Items[i].Tag.ToString() == grid2["depof", grid2.CurrentCell.RowIndex].Tag.ToString())
                    {
                        radDropDownList1.SelectedIndex = i;
                        break;
                    }
                }


                // If the formula header is not found, formuleQuantity keeps its previous value,
                // for example 0 after a reset.
                DataTable dtQuantity = new DataTable();
                dtQuantity = MainAction.PublicSelect("select Quantity from TolidFormuleHeader where pk = " + grid2["pkf", grid2.CurrentCell.RowIndex].Value);
                if (dtQuantity.Rows.Count > 0)
                {
                    // formuleQuantity is the batch size that all formula amounts refer to. It
                    // divides every required amount below.
                    formuleQuantity = Convert.ToDouble(dtQuantity.Rows[0]["quantity"]);
                }


                // C provides GetProductUnitName for the unit texts built below.
                Public.Class1 C = new Class1();
                // grid1 is emptied before rebuilding, so picking another formula replaces the rows
                // rather than adding to them.
                grid1.Rows.Clear();
                if (grid2.Rows.Count > 0)
                {
                    DataTable dtProductTemp = new DataTable();

                    // The left join keeps formula lines that have no substitute, and their
                    // substitute columns come back as DBNull. The joins on products and depo
                    // supply the name, code and serial of each line's own product and warehouse.
                    dtProductTemp = MainAction.PublicSelect("select TolidFormuleReplace.unitScaleBig as replaceunitScaleBig,TolidFormuleReplace.unitTypeBig as replaceunitTypeBig,TolidFormuleReplace.unitNameBig as replaceunitNameBig,TolidFormuleReplace.unitPKBig as replaceunitPKBig,TolidFormuleBody.productPK as bodyProductPK,TolidFormuleReplace.productPK as replaceProductPK,TolidFormuleReplace.unitType as replaceUnittype,TolidFormuleBody.pk as bPK,TolidFormuleReplace.pk as rPK,TolidFormuleReplace.bigunitQuantity as replaceBigUnitQuantity,TolidFormuleReplace.littleUnitQuantity as replaceLittleUnitQuantity,TolidFormuleReplace.description as replaceDescription,TolidFormuleReplace.quan as replaceQuan,TolidFormuleReplace.unitPK as replaceUnitPK,TolidFormuleReplace.unitName as replaceUnitName,TolidFormuleReplace.unitScale as replaceUnitScale,TolidFormuleReplace.depoPK as replaceDepoPK,TolidFormuleReplace.bodyPK as replaceBodyPK,TolidFormuleReplace.productpk as replaceProductPK,TolidFormuleReplace.bodyPK as replaceBodyPK, TolidFormuleBody.pk as bodyPK,products.serialNo as productSerial,TolidFormuleBody.description as bodyDescription,TolidFormuleBody.quan as bodyQuan, TolidFormuleBody.bigunitQuantity as bodyBigUnitQuantity,TolidFormuleBody.littleUnitQuantity as bodyLittleUnitQuantity,TolidFormuleBody.unitPK as bodyUnitPK,TolidFormuleBody.unitType as bodyUnitType,TolidFormuleBody.unitName as bodyUnitName,TolidFormuleBody.unitScale as bodyUnitScale,products.pk as productPK,depo.pk as depoPK,products.name as productName,depo.name as depoName,products.code as productCode,depo.code as depoCode,* from TolidFormuleBody left join TolidFormuleReplace on TolidFormuleBody.pk = TolidFormuleReplace.bodyPK left join products on TolidFormuleBody.productPK = products.pk left join depo on depo.pk = TolidFormuleBody.depoPK where TolidFormuleBody.headerPK = " + grid2["pkf", grid2.CurrentCell.RowIndex].Value + " order by TolidFormuleBody.PK,TolidFormuleReplace.priority");

                    if (dtProductTemp.Rows.Count > 0)
                    {
                        progressBar1.Maximum = dtProductTemp.Rows.Count;
                        progressBar1.Visible = true;
                        // bodypk starts at 0, so the first record opens a main row unless its body
                        // pk is 0.
                        Int64 bodypk = 0;
                        // bodyproductPK carries the current main row's product down to its
                        // substitute rows, where it becomes their basePK.
                        Int64 bodyproductPK = 0;
                        for (int x = 0; x < dtProductTemp.Rows.Count; x++)
                        {
                            progressBar1.Value = x;
                            // The joined query returns one row per pair of formula line and
                            // substitute, ordered by body pk and then by substitute priority. A
                            // change of bodyPK starts a new main-material row. Further rows with
                            // the same bodyPK only add substitute rows.
                            if (bodypk != Convert.ToInt64(dtProductTemp.Rows[x]["bodyPK"]))
                            {
                                grid1.Rows.Add();
                                // product2 Tag "0" marks this row as a main row for the
                                // second-column checks in MojoodiCalc, CalcBTS and the save
                                // handler.
                                grid1["product2", grid1.Rows.Count - 1].Tag = "0";
                                grid1["product", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["bodyproductPK"]);
                                // A main row's basePK is its own product, so the row and its
                                // substitutes share one value, which unTikBasePK and the context
                                // menu use to find the group.
                                grid1["basePK", grid1.Rows.Count - 1].Value = Convert.ToInt64(dtProductTemp.Rows[x]["bodyproductPK"]);
                                bodyproductPK = Convert.ToInt64(dtProductTemp.Rows[x]["bodyproductPK"]);

                                grid1["product", grid1.Rows.Count - 1].Value = Convert.ToString(dtProductTemp.Rows[x]["productCode"]) + "-" + Convert.ToString(dtProductTemp.Rows[x]["productName"]);
                                grid1["serial", grid1.Rows.Count - 1].Value = Convert.ToString(dtProductTemp.Rows[x]["productSerial"]);
                                grid1["depo", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["depoPK"]);
                                grid1["depo", grid1.Rows.Count - 1].Value = Convert.ToString(dtProductTemp.Rows[x]["depoName"]);
                                // A new main row starts as accepted "1". CalcAction turns it green
                                // only when this holds and its stock covers the need.
                                grid1["accepted", grid1.Rows.Count - 1].Value = "1";


                                DataTable dtUnit = new DataTable();

                                // Unit type "واحد3" or "0" keeps the scaled amount in the stored
                                // unit, and type "واحد2" is converted below through a scale
                                // lookup. Any other value leaves the quantity cells of the row
                                // empty.
                                if (dtProductTemp.Rows[x]["bodyunitType"].ToString() == "واحد3" || dtProductTemp.Rows[x]["bodyunitType"].ToString()== "0")
                                {
                                    // Required amount is scaled from the formula batch to the
                                    // ordered amount. Example: the formula makes 10 units with 4
                                    // of this material, and 25 are ordered, so 4 * 25 / 10 = 10.
                                    // With formuleQuantity 0 the double division gives infinity or
                                    // NaN instead of throwing.
                                    grid1["littleUnitQuantity", grid1.Rows.Count - 1].Tag = (Convert.ToDouble(dtProductTemp.Rows[x]["bodyQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity);
                                    // The cell text joins the scaled amount with the unit name,
                                    // while the Tag above keeps the number alone for the stock
                                    // comparison and pricing.
                                    grid1["littleUnitQuantity", grid1.Rows.Count - 1].Value = Convert.ToString(Convert.ToDouble(dtProductTemp.Rows[x]["bodyQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + C.GetProductUnitName(Convert.ToInt64(dtProductTemp.Rows[x]["unitPK"]));
                                    // baseQuantity keeps the per-batch amount exactly as stored,
                                    // as text. CalcBTS multiplies it by the average price to get
                                    // btsProduct.
                                    grid1["baseQuantity", grid1.Rows.Count - 1].Value = dtProductTemp.Rows[x]["bodyQuan"].ToString();

                                }

                                if (dtProductTemp.Rows[x]["bodyunitType"].ToString() == "واحد2")
                                {
                                    // The product's scale row gives thirdScale and thirdUnit, and
                                    // ProductsUnits gives the little unit's name. Because of the
                                    // inner join on ProductsScale, a product with no scale row
                                    // returns no rows, and Rows[0] below throws.
                                    dtUnit = MainAction.PublicSelect("select ProductsScale.littleUnit,ProductsScale.littleScale,ProductsScale.thirdScale,ProductsScale.thirdUnit,ProductsUnits.name from products inner join ProductsScale on ProductsScale.pk = products.scale left join ProductsUnits on ProductsUnits.pk = ProductsScale.littleUnit where products.pk =" + dtProductTemp.Rows[x]["bodyproductPK"]);

                                    string ThirdUnitName = C.GetProductUnitName(Convert.ToInt64(dtUnit.Rows[0]["thirdunit"]));

                                    // For this unit type the scaled amount is turned into the
                                    // product's third unit by multiplying by thirdscale. Example:
                                    // 10 boxes with thirdscale 12 gives 120. The stock comparison
                                    // and pricing use this converted Tag, while the text shows
                                    // both units.
                                    grid1["littleUnitQuantity", grid1.Rows.Count - 1].Tag = Convert.ToDouble((Convert.ToDouble(dtProductTemp.Rows[x]["bodyQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity)) * Convert.ToDouble(dtUnit.Rows[0]["thirdscale"]);


                                    // The first operand compares a value with itself, so the
                                    // branch depends only on whether the little unit name equals
                                    // the third unit name. When they are equal, the "equivalent"
                                    // part is left out of the text.
                                    if (Convert.ToString(dtProductTemp.Rows[x]["bodyQuan"]) == dtProductTemp.Rows[x]["bodyQuan"].ToString() && dtUnit.Rows[0]["name"].ToString() == ThirdUnitName)
                                    {
                                        grid1["littleUnitQuantity", grid1.Rows.Count - 1].Value = Convert.ToString(Convert.ToDouble(dtProductTemp.Rows[x]["bodyQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + dtUnit.Rows[0]["name"].ToString();
                                    }
                                    else
                                    {
                                        // Example: 10 of the little unit with thirdscale 12 shows
                                        // the amount 10 and the little unit name, followed by the
                                        // "equivalent" part with 120 and the third unit name.
                                        grid1["littleUnitQuantity", grid1.Rows.Count - 1].Value = Convert.ToString(Convert.ToDouble(dtProductTemp.Rows[x]["bodyQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + dtUnit.Rows[0]["name"] + " معادل " + ((Convert.ToDouble(dtProductTemp.Rows[x]["bodyQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) * Convert.ToDouble(dtUnit.Rows[0]["thirdscale"])).ToString() + " " + ThirdUnitName;
                                    }
                                    grid1["baseQuantity", grid1.Rows.Count - 1].Value = dtProductTemp.Rows[x]["bodyQuan"].ToString();

                                }
                                // The unit name and its pk come from the formula line, whatever
                                // the unit type.
                                grid1["unit", grid1.Rows.Count - 1].Value = Convert.ToString(dtProductTemp.Rows[x]["bodyUnitName"]);
                                grid1["unit", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["bodyUnitPK"]);

                                // The first record of a formula line may also carry its first
                                // substitute. DBNull here means the line has none, so only the
                                // main row is added for it.
                                if (dtProductTemp.Rows[x]["replaceBodyPK"] != DBNull.Value)
                                {
                                    if (Convert.ToInt64(dtProductTemp.Rows[x]["replaceBodyPK"]) > 0)
                                    {
                                        DataTable dtReplaceProduct = new DataTable();
                                        // The substitute's code, name and serial are read from its
                                        // own products row, because the main query joins products
                                        // on the line's own product only.
                                        dtReplaceProduct = GetProductInfo(Convert.ToInt64(dtProductTemp.Rows[x]["replaceproductPK"]));

                                        // Substitute rows carry product Tag "0" and the main row's
                                        // product in basePK. CalcAction, CalcActionReplace and
                                        // unTikBasePK rely on this to tell substitutes from main
                                        // rows and to group them.
                                        grid1.Rows.Add();
                                        // Substitutes start with accepted "0". They turn green
                                        // only through CalcActionReplace or the context-menu
                                        // choice, never through CalcAction.
                                        grid1["accepted", grid1.Rows.Count - 1].Value = "0";
                                        grid1["product", grid1.Rows.Count - 1].Tag = "0";
                                        // basePK ties this substitute to the main material above
                                        // it. unTikBasePK clears the whole group by this value.
                                        grid1["basePK", grid1.Rows.Count - 1].Value = bodyproductPK;

                                        grid1["product2", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtReplaceProduct.Rows[0]["pk"]);
                                        grid1["product2", grid1.Rows.Count - 1].Value = Convert.ToString(dtReplaceProduct.Rows[0]["code"]) + "-" + Convert.ToString(dtReplaceProduct.Rows[0]["Name"]);
                                        grid1["serial2", grid1.Rows.Count - 1].Value = dtReplaceProduct.Rows[0]["serialNo"];


                                        // The substitute's amount follows the same scaling and
                                        // unit rules as the main line, but uses replaceQuan and
                                        // its own unit type.
                                        if (dtProductTemp.Rows[x]["replaceUnittype"].ToString() == "واحد3" || dtProductTemp.Rows[x]["replaceUnittype"].ToString()== "0")
                                        {
                                            grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Tag = (Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity);
                                            grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Value = (Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + C.GetProductUnitName(Convert.ToInt64(dtProductTemp.Rows[x]["replaceUnitPK"]));
                                            grid1["baseQuantity2", grid1.Rows.Count - 1].Value = dtProductTemp.Rows[x]["replaceQuan"].ToString();

                                        }

                                        if (dtProductTemp.Rows[x]["replaceUnittype"].ToString() == "واحد2")
                                        {
                                            // The scale lookup uses the substitute's product, so
                                            // its third unit and scale can differ from those of
                                            // the main line.
                                            dtUnit = MainAction.PublicSelect("select ProductsScale.littleUnit,ProductsScale.littleScale,ProductsScale.thirdScale,ProductsScale.thirdUnit,ProductsUnits.name from products inner join ProductsScale on ProductsScale.pk = products.scale left join ProductsUnits on ProductsUnits.pk = ProductsScale.littleUnit where products.pk =" + dtProductTemp.Rows[x]["replaceproductPK"]);

                                            string ThirdUnitName = C.GetProductUnitName(Convert.ToInt64(dtUnit.Rows[0]["thirdunit"]));

                                            grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Tag = (Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) * Convert.ToDouble(dtUnit.Rows[0]["thirdscale"]);


                                            // As on the main row, only the unit-name comparison
                                            // decides which text is built. Note that the value
                                            // compared here is the main line's bodyQuan.
                                            if (Convert.ToString(dtProductTemp.Rows[x]["bodyQuan"]) == dtProductTemp.Rows[x]["bodyQuan"].ToString() && dtUnit.Rows[0]["name"].ToString() == ThirdUnitName)
                                            {
                                                grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Value = Convert.ToString(Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + dtUnit.Rows[0]["name"];
                                            }
                                            else
                                            {
                                                grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Value = Convert.ToString(Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + dtUnit.Rows[0]["name"] + " معادل " + ((Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) * Convert.ToDouble(dtUnit.Rows[0]["thirdscale"])).ToString() + " " + ThirdUnitName;
                                            }
                                            grid1["baseQuantity2", grid1.Rows.Count - 1].Value = dtProductTemp.Rows[x]["replaceQuan"].ToString();

                                        }
                                        // The substitute's warehouse name comes from GetDepoName,
                                        // because the main query joins depo on the line's own
                                        // warehouse only.
                                        grid1["depo2", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["replacedepoPK"]);
                                        grid1["depo2", grid1.Rows.Count - 1].Value = Class1.GetDepoName(Convert.ToInt64(dtProductTemp.Rows[x]["replacedepoPK"]));
                                        grid1["unit2", grid1.Rows.Count - 1].Value = Convert.ToString(dtProductTemp.Rows[x]["replaceUnitName"]);
                                        grid1["unit2", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["replaceUnitPK"]);
                                    }
                                }
                            }
                            else
                            {
                                // This branch handles further substitutes of the same formula
                                // line. Unlike the first-substitute branch, it has no DBNull check.
                                if (Convert.ToInt64(dtProductTemp.Rows[x]["replaceBodyPK"]) > 0)
                                {
                                    // These are the same steps as the first-substitute branch,
                                    // applied to each further substitute of the line in priority
                                    // order.
                                    DataTable dtReplaceProduct = new DataTable();
                                    dtReplaceProduct = GetProductInfo(Convert.ToInt64(dtProductTemp.Rows[x]["replaceproductPK"]));

                                    grid1.Rows.Add();
                                    grid1["accepted", grid1.Rows.Count - 1].Value = "0";
                                    grid1["product", grid1.Rows.Count - 1].Tag = "0";
                                    grid1["basePK", grid1.Rows.Count - 1].Value = bodyproductPK;

                                    // Here product2 Tag is taken straight from replaceproductPK
                                    // instead of from the products row read back above.
                                    grid1["product2", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["replaceproductPK"]);
                                    grid1["product2", grid1.Rows.Count - 1].Value = Convert.ToString(dtReplaceProduct.Rows[0]["Code"]) + "-" + Convert.ToString(dtReplaceProduct.Rows[0]["Name"]);
                                    grid1["serial2", grid1.Rows.Count - 1].Value = dtReplaceProduct.Rows[0]["serialNo"];


                                    if (dtProductTemp.Rows[x]["replaceUnittype"].ToString() == "واحد3" || dtProductTemp.Rows[x]["replaceUnittype"].ToString()== "0")
                                    {
                                        grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Tag = (Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity);
                                        grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Value = (Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + C.GetProductUnitName(Convert.ToInt64(dtProductTemp.Rows[x]["replaceUnitPK"]));
                                        grid1["baseQuantity2", grid1.Rows.Count - 1].Value = dtProductTemp.Rows[x]["replaceQuan"].ToString();

                                    }

                                    if (dtProductTemp.Rows[x]["replaceUnittype"].ToString() == "واحد2")
                                    {
                                        // This branch declares its own dtUnit, because the one
                                        // used above belongs to the main-row branch.
                                        DataTable dtUnit = new DataTable();
                                        dtUnit = MainAction.PublicSelect("select ProductsScale.littleUnit,ProductsScale.littleScale,ProductsScale.thirdScale,ProductsScale.thirdUnit,ProductsUnits.name from products inner join ProductsScale on ProductsScale.pk = products.scale left join ProductsUnits on ProductsUnits.pk = ProductsScale.littleUnit where products.pk =" + dtProductTemp.Rows[x]["replaceproductPK"]);

                                        string ThirdUnitName = C.GetProductUnitName(Convert.ToInt64(dtUnit.Rows[0]["thirdunit"]));

                                        grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Tag = (Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) * Convert.ToDouble(dtUnit.Rows[0]["thirdscale"]);


                                        if (Convert.ToString(dtProductTemp.Rows[x]["bodyQuan"]) == dtProductTemp.Rows[x]["bodyQuan"].ToString() && dtUnit.Rows[0]["name"].ToString() == ThirdUnitName)
                                        {
                                            grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Value = Convert.ToString(Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + dtUnit.Rows[0]["name"];
                                        }
                                        else
                                        {
                                            grid1["littleUnitQuantity2", grid1.Rows.Count - 1].Value = Convert.ToString(Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) + " " + dtUnit.Rows[0]["name"] + " معادل " + ((Convert.ToDouble(dtProductTemp.Rows[x]["replaceQuan"]) * Convert.ToDouble(nTextBox1.SimpleText) / formuleQuantity) * Convert.ToDouble(dtUnit.Rows[0]["thirdscale"])).ToString() + " " + ThirdUnitName;
                                        }
                                        grid1["baseQuantity2", grid1.Rows.Count - 1].Value = dtProductTemp.Rows[x]["replaceQuan"].ToString();

                                    }
                                    grid1["depo2", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["replacedepoPK"]);
                                    grid1["depo2", grid1.Rows.Count - 1].Value = Class1.GetDepoName(Convert.ToInt64(dtProductTemp.Rows[x]["replacedepoPK"]));
                                    grid1["unit2", grid1.Rows.Count - 1].Value = Convert.ToString(dtProductTemp.Rows[x]["replaceUnitName"]);
                                    grid1["unit2", grid1.Rows.Count - 1].Tag = Convert.ToInt64(dtProductTemp.Rows[x]["replaceUnitPK"]);
                                }
                            }
                            // bodypk is updated only after the row is handled, so the next record
                            // with the same body pk goes to the substitute branch.
                            bodypk = Convert.ToInt64(dtProductTemp.Rows[x]["bodyPK"]);
                        }
                    }
                }

                MojoodiCalc();
                CalcAction();

                CalcBTS();
                // The bar is hidden only on success. If an exception reaches the catch, it stays
                // visible.
                progressBar1.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Lists every formula of the chosen product for the current fiscal period (fpCode) in
        /// grid2. It also clears grid1, so a recalculation needs a formula to be picked again.
        /// </summary>
        private void GetFormule()
        {
            try
            {
                // Guards as in MojoodiCalc: without a positive product pk in textBox2.Tag nothing
                // happens, and both grids keep their rows.
                if (textBox2.Tag != null)
                {
                    if (textBox2.Tag.ToString() != string.Empty)
                    {
                        if (Convert.ToInt64(textBox2.Tag) > 0)
                        {
                            // grid1 is cleared together with grid2, because its rows belong to a
                            // formula of the previous listing.
                            grid1.Rows.Clear();
                            grid2.Rows.Clear();
                            DataTable dtFori = new DataTable();
                            // Formulas are filtered by fiscal period and product, and sorted by
                            // date, then product, then warehouse. The aliases sanadCode, tfPK and
                            // depoPK1 name the header's code, pk and warehouse pk separately from
                            // the columns pulled in by the star select.
                            dtFori = MainAction.PublicSelect("select TolidFormuleHeader.code as sanadCode,TolidFormuleHeader.pk as tfPK,products.name as productName,products.serialNo as serialNo,depo.name as depoName,depo.pk as depoPK1, * from TolidFormuleHeader left join products on products.pk = TolidFormuleHeader.productPK left join depo on depo.pk = TolidFormuleHeader.depoPK  where TolidFormuleHeader.fpCode = " + PublicVars.fpCode + " and TolidFormuleHeader.productPK = " + textBox2.Tag + " order by date,productPK,depoPK");

                            if (dtFori.Rows.Count > 0)
                            {
                                progressBar1.Visible = true;
                                progressBar1.Maximum = dtFori.Rows.Count;
                                // All rows are added in one call and then filled by index, so row
                                // i of grid2 matches row i of dtFori.
                                grid2.Rows.Add(dtFori.Rows.Count);
                                for (int i = 0; i < dtFori.Rows.Count; i++)
                                {

                                    progressBar1.Value = i;
                                    grid2["codef", i].Value = Convert.ToInt64(dtFori.Rows[i]["sanadCode"]);
                                    grid2["namef", i].Value = dtFori.Rows[i]["name"].ToString();
                                    grid2["quantityf", i].Value = Convert.ToDouble(dtFori.Rows[i]["quantity"]);
                                    grid2["sarbarf", i].Value = Convert.ToDouble(dtFori.Rows[i]["sarbar"]);
                                    grid2["hoquqf", i].Value = Convert.ToDouble(dtFori.Rows[i]["hoquq"]);
                                    // pkf holds the formula header's pk. Grid2_Select reads the
                                    // body lines by it, and GetInfo matches it against the stored
                                    // formulePK.
                                    grid2["pkf", i].Value = dtFori.Rows[i]["tfPK"];
                                    // The depof Tag holds the formula's warehouse pk as a string,
                                    // so Grid2_Select can compare it directly with the string Tags
                                    // of the warehouse list.
                                    grid2["depof", i].Tag = Convert.ToString(dtFori.Rows[i]["depoPK1"]);
                                    grid2["depof", i].Value = Convert.ToString(dtFori.Rows[i]["depoName"]);
                                }
                                progressBar1.Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double-click anywhere on grid2 builds grid1 from the formula row at grid2's current
        /// cell.
        /// </summary>
        private void grid2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Grid2_Select();
        }

        private void grid2_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on grid2 builds grid1 from the current formula row, which is the keyboard path
            // started from the amount field.
            if (e.KeyCode == Keys.Return)
            {
                Grid2_Select();
            }
        }

        /// <summary>
        /// Writes btsPrice into the btsUniq column of the header row whose pk is tolidPK, through
        /// the public connection string.
        /// </summary>
        private void UpdateBTS(Int64 tolidPK, double btsPrice)
        {
            MainAction M = new MainAction();
            M.PublicIUDThread("update TolidDastoorHeader set btsUniq = " + btsPrice + " where pk =" + tolidPK, PublicVars.publicConString);

        }

        /// <summary>
        /// Saves the order. The checks run in this order: the trial limit, the rights for the
        /// current status, stock (no red row), unique code, amount, product, date, warehouse and
        /// formula. After the last check, the history entry, the header, the body rows and the
        /// accounting documents are written.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            try
            {

                // The rebuild runs before any check, so shenavarTbl1 matches the grid even when
                // the save is then refused.
                SetShenavarElements();

                // Without a lock, only orders numbering fewer than 5 per fiscal period can be
                // saved.
                if (PublicVars.hasLock == false)
                {
                    // Example: with 4 headers already saved in the period a further save is
                    // allowed, and with 5 the ExamVersion dialog opens and nothing is saved. The
                    // limit is checked for edits as well as new orders.
                    DataTable dtLimit = new DataTable();
                    dtLimit = MainAction.PublicSelect("select count(pk) as co from TolidDastoorHeader where fpCode = " + Public.PublicVars.fpCode);
                    // An empty count result lets the save continue.
                    if (dtLimit.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        if (Convert.ToInt64(dtLimit.Rows[0]["co"]) < 5)
                        {

                        }
                        else
                        {
                            ExamVersion ev = new ExamVersion();
                            ev.ShowDialog();
                            return;
                        }
                    }
                }

                // Rights are checked per status, "toliddastoornew" for a new order and
                // "toliddastooredit" for an edit. They are checked after the trial limit and
                // before any stock or field check.
                if (status == "new")
                {
                    if (Class1.HasAccessIUD("toliddastoornew") == true)
                    {
                    }
                    else
                    {
                        MessageBox.Show("شما اجازه ایجاد ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        return;
                    }
                }

                if (status == "edit")
                {
                    if (Class1.HasAccessIUD("toliddastooredit") == true)
                    {
                    }
                    else
                    {
                        MessageBox.Show("شما اجازه ویرایش ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        return;
                    }
                }



                // A red row is a material whose stock, including its substitutes, does not cover
                // the need.
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (grid1.Rows[i].DefaultCellStyle.BackColor == Color.Red)
                    {
                        MessageBox.Show("یک یا چند ماده اولیه موجودی ندارند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        return;
                    }
                }




                // The code is read from SimpleText. Empty and zero are both refused, and a value
                // that is not a number makes Convert.ToInt64 throw, which the outer catch reports.
                if (nTextBox5.SimpleText == string.Empty)
                {
                    MessageBox.Show("کد وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    nTextBox5.Focus();
                    return;
                }

                if (Convert.ToInt64(nTextBox5.SimpleText) == 0)
                {
                    MessageBox.Show("کد وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    nTextBox5.Focus();
                    return;
                }

                // M runs the uniqueness queries on the public connection string, and the edit
                // branch later reuses it for its updates.
                MainAction M = new MainAction();
                if (status == "new")
                {
                    DataTable dtAdd = new DataTable();
                    // Codes need to be unique only within the fiscal period. The same code used in
                    // another period does not block the save.
                    dtAdd = M.PublicSelectThread("select * from TolidDastoorHeader where code = " + Convert.ToInt64(nTextBox5.SimpleText) + " and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);
                    if (dtAdd.Rows.Count > 0)
                    {
                        MessageBox.Show("این کد قبلا ثبت شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        nTextBox5.Focus();
                        return;
                    }
                }

                if (status == "edit")
                {
                    // In edit mode, uniqueness is checked only if the code was changed from the
                    // one that was loaded.
                    if (Convert.ToInt64(nTextBox5.SimpleText) != firstCode)
                    {
                        DataTable dtAdd = new DataTable();
                        dtAdd = M.PublicSelectThread("select * from TolidDastoorHeader where code = " + Convert.ToInt64(nTextBox5.SimpleText) + " and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);
                        if (dtAdd.Rows.Count > 0)
                        {
                            MessageBox.Show("این کد قبلا ثبت شده", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            nTextBox5.Focus();
                            return;
                        }
                    }
                }
                
                // The amount stays editable in new mode after grid1 is built, so it is checked
                // again here. The rows are not rescaled when it changes.
                if (nTextBox1.SimpleText == string.Empty)
                {
                    MessageBox.Show("مقدار وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    nTextBox1.Focus();
                    return;
                }

                if (Convert.ToDouble(nTextBox1.SimpleText) == 0)
                {
                    MessageBox.Show(" مقدار وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    nTextBox1.Focus();
                    return;
                }

                if (textBox2.Tag == null)
                {
                    MessageBox.Show(" محصول نهایی مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    textBox2.Focus();
                    return;
                }

                if (Convert.ToInt64(textBox2.Tag) == 0)
                {
                    MessageBox.Show(" محصول نهایی مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    textBox2.Focus();
                    return;
                }

                // An empty date stops the save, while an empty time is filled in below.
                if (calendar1.GetDate() == string.Empty)
                {
                    MessageBox.Show(" تاریخ مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    calendar1.Focus();
                    return;
                }

                if (radDropDownList1.SelectedIndex == -1)
                {
                    MessageBox.Show(" انبار محصول نهایی مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    radDropDownList1.Focus();
                    return;
                }

                // An empty time is filled with the current time instead of rejecting the save.
                if (time21.GetTime() == string.Empty)
                {
                    time21.SetTime(Class1.GetCurrentTime());
                }



                // grid2 must list at least one formula. The formula saved is the one at grid2's
                // current cell, which is read for formulePK and for the history text.
                if (grid2.Rows.Count == 0)
                {
                    MessageBox.Show(" فرمول مشخص نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                if (status == "new")
                {
                    // The history entry is written before the header, so it is stored even if a
                    // later insert fails.
                    UsersHistory.Reset();
                    UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    // The description puts the code, product text, amount, date, warehouse Value
                    // and formula name in one line, separated by bars.
                    UsersHistory.UsersHistory_description = "ایجاد دستور تولید شماره  " + nTextBox5.SimpleText + " | کالای ساخته شده : " + textBox2.Text.Trim() + " | تعداد ساخته شده : " + nTextBox1.SimpleText + " | تاریخ : " + calendar1.GetDate() + " | انبار : " + radDropDownList1.SelectedItem.Value + " | فرمول : " + grid2["namef", grid2.CurrentCell.RowIndex].Value.ToString();
                    UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    UsersHistory.UsersHistory_userName = PublicVars.userName;
                    UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    UsersHistory.UsersHistory_source = "tolid";
                    UsersHistory.Insert(PublicVars.publicConString);

                    // TTH takes its fields from the form: date and time joined by a space, the
                    // product pk from textBox2.Tag and the warehouse pk from the selected item's
                    // Tag.
                    TolidDastoorHeader TTH = new TolidDastoorHeader();

                    TTH.code = Convert.ToInt64(nTextBox5.SimpleText);
                    TTH.date = calendar1.GetDate() + " " + time21.GetTime();
                    TTH.formulePK = Convert.ToInt64(grid2["pkf", grid2.CurrentCell.RowIndex].Value);
                    TTH.fpCode = PublicVars.fpCode;
                    TTH.productPK = Convert.ToInt64(textBox2.Tag);
                    TTH.quantity = Convert.ToDouble(nTextBox1.SimpleText);
                    TTH.depoPK = Convert.ToInt64(radDropDownList1.SelectedItem.Tag);
                    // The batch size is stored with the header, so GetInfo can read it back and
                    // recompute the per-batch base amounts.
                    TTH.formuleQuantity = formuleQuantity;
                    // shenavarTbl1 is turned into a string for storage, and GetInfo turns it back
                    // with MakeStringToShenavar.
                    TTH.shenavar = Class1.MakeShenavarToString(shenavarTbl1);

                    // The header's pk is the one its own insert returns. Every body row and the
                    // posted documents hang off this value.
                    Int64 pk = TTH.Insert(PublicVars.publicConString);

                    // Each grid row gives at most one body row: the main column when its product
                    // Tag is positive, or the substitute column when its product2 Tag is positive.
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {

                        if (grid1["product", i].Tag.ToString() != string.Empty)
                        {
                            if (Convert.ToInt64(grid1["product", i].Tag) > 0)
                            {
                                TolidDastoorBody TDB = new TolidDastoorBody();

                                TDB.headerPK = pk;
                                TDB.depoPK = Convert.ToInt64(grid1["depo", i].Tag);
                                TDB.fpCode = PublicVars.fpCode;
                                // Amounts are stored as whole numbers. Convert.ToInt64 rounds a
                                // double Tag to the nearest integer, with halves going to even.
                                TDB.finalQuantity = Convert.ToInt64(grid1["finalQuantity", i].Tag);
                                // isReplace 0 marks a main material, and GetInfo uses it to
                                // rebuild the row in the first set of columns.
                                TDB.isReplace = 0;
                                // The stock from the mojood Tag is stored rounded to a whole
                                // number, like the other amounts.
                                TDB.mojoodQuantity = Convert.ToInt64(grid1["mojood", i].Tag);
                                TDB.productPK = Convert.ToInt64(grid1["product", i].Tag);
                                TDB.quantity = Convert.ToInt64(grid1["littleUnitQuantity", i].Tag);
                                TDB.littleUnitString = grid1["littleUnitQuantity", i].Value.ToString();
                                TDB.unitPK = Convert.ToInt64(grid1["unit", i].Tag);
                                // accepted is 1 only for green rows, meaning the materials
                                // actually used.
                                if (grid1.Rows[i].DefaultCellStyle.BackColor == Color.LightGreen)
                                {
                                    TDB.accepted = 1;
                                }
                               
                                // Rows are inserted in grid order, so a main row always gets a
                                // lower pk than its substitutes.
                                TDB.Insert(PublicVars.publicConString);
                            }
                        }

                        if (grid1["product2", i].Tag.ToString() != string.Empty)
                        {
                            if (Convert.ToInt64(grid1["product2", i].Tag) > 0)
                            {
                                TolidDastoorBody TDB = new TolidDastoorBody();

                                TDB.headerPK = pk;
                                TDB.depoPK = Convert.ToInt64(grid1["depo2", i].Tag);
                                // Main and substitute rows share the finalQuantity column, so the
                                // same cell is stored for both kinds.
                                TDB.finalQuantity = Convert.ToInt64(grid1["finalQuantity", i].Tag);
                                // isReplace 1 marks a substitute, which GetInfo places in the
                                // second set of columns under the preceding main row's basePK.
                                TDB.isReplace = 1;
                                TDB.fpCode = PublicVars.fpCode;
                                TDB.mojoodQuantity = Convert.ToInt64(grid1["mojood2", i].Tag);
                                TDB.productPK = Convert.ToInt64(grid1["product2", i].Tag);
                                TDB.quantity = Convert.ToInt64(grid1["littleUnitQuantity2", i].Tag);
                                TDB.littleUnitString = grid1["littleUnitQuantity2", i].Value.ToString();
                                TDB.unitPK = Convert.ToInt64(grid1["unit2", i].Tag);
                                if (grid1.Rows[i].DefaultCellStyle.BackColor == Color.LightGreen)
                                {
                                    TDB.accepted = 1;
                                }

                                TDB.Insert(PublicVars.publicConString);
                            }
                        }
                    }

                    
                    string[] aa = new string[1];
                    // Posts the accounting documents for the new header pk, using the rebuilt
                    // shenavar table.
                    aa = SodooreAsnad.Tolid(pk.ToString(), shenavarTbl1, PublicVars.fpCode);

                    // The success message comes before the reset, so the form still shows the
                    // saved order while the message is open.
                    Class1.SuccessMessage();
                    toolStripButton1.PerformClick();
                }

                // The edit branch only makes sense for an order loaded through the Activated
                // handler, which set sanadPK1 to that order's pk.
                if (status == "edit")
                {
                    UsersHistory.Reset();
                    UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    UsersHistory.UsersHistory_description = "ویرایش دستور تولید شماره  " + nTextBox5.SimpleText + " | کالای ساخته شده : " + textBox2.Text.Trim() + " | تعداد ساخته شده : " + nTextBox1.SimpleText + " | تاریخ : " + calendar1.GetDate() + " | انبار : " + radDropDownList1.SelectedItem.Value + " | فرمول : " + grid2["namef", grid2.CurrentCell.RowIndex].Value.ToString();
                    UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    UsersHistory.UsersHistory_userName = PublicVars.userName;
                    UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    UsersHistory.UsersHistory_source = "tolid";
                    UsersHistory.Insert(PublicVars.publicConString);

                    // Single quotes in the shenavar text are doubled so they fit inside the SQL
                    // literal.
                    M.PublicIUDThread("update TolidDastoorHeader set code = " + Convert.ToInt64(nTextBox5.SimpleText)
                        + ",date = '" + calendar1.GetDate() + " " + time21.GetTime() + "',formulePK = " + Convert.ToInt64(grid2["pkf", grid2.CurrentCell.RowIndex].Value)
                        + ",productPK = " + Convert.ToInt64(textBox2.Tag) + ",quantity = " + Convert.ToDouble(nTextBox1.SimpleText) + ",formuleQuantity = " + formuleQuantity + ",shenavar = '" + (Class1.MakeShenavarToString(shenavarTbl1) ?? string.Empty).Replace("'", "''") + "',depoPK = " + Convert.ToInt64(radDropDownList1.SelectedItem.Tag) + " where pk = " + sanadPK1, PublicVars.publicConString);

                    // accepted is set again for each row from its colour. Rows that are not green
                    // also get finalQuantity 0 before the update.
                    int accepted = 0;

                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        if (grid1["product", i].Tag != null)
                        {
                            if (grid1["product", i].Tag.ToString() != string.Empty)
                            {
                                if (Convert.ToInt64(grid1["product", i].Tag) > 0)
                                {
                                    // Only rows loaded from the database have a pk. New or rebuilt
                                    // rows are not written in edit mode.
                                    if (grid1["pk", i].Value.ToString() != string.Empty)
                                    {
                                        if (Convert.ToInt64(grid1["pk", i].Value) > 0)
                                        {
                                            if (grid1.Rows[i].DefaultCellStyle.BackColor == Color.LightGreen)
                                            {
                                                accepted = 1;
                                            }
                                            else
                                            {
                                                accepted = 0;
                                                // Zeroing the cells also changes what the user sees,
                                                // so after the update the grid shows the stored
                                                // final amount.
                                                grid1["finalQuantity", i].Tag = "0";
                                                grid1["finalQuantity", i].Value = "0";
                                            }

                                            // The body row is updated by its own pk with the
                                            // main-column values, and the amounts and stock are
                                            // rounded to whole numbers as in the insert path.
                                            M.PublicIUDThread("update TolidDastoorBody set depoPK = " + Convert.ToInt64(grid1["depo", i].Tag) + ",finalQuantity = " + Convert.ToInt64(grid1["finalQuantity", i].Tag) + ",mojoodQuantity = " + Convert.ToInt64(grid1["mojood", i].Tag) + ",productPK = " + Convert.ToInt64(grid1["product", i].Tag) + ",quantity = " + Convert.ToInt64(grid1["littleUnitQuantity", i].Tag) + ",littleUnitString = '" + Convert.ToString(grid1["littleUnitQuantity", i].Value).Replace("'", "''") + "',unitPK = " + Convert.ToInt64(grid1["unit", i].Tag) + ",accepted = " + accepted + " where pk = " + grid1["pk", i].Value, PublicVars.publicConString);

                                        }
                                    }
                                }
                            }
                        }

                        // A substitute row goes through the same steps with its second-column
                        // values. The accepted variable is set again before each update, so no
                        // value carries over from the previous row.
                        if (grid1["product2", i].Tag != null)
                        {
                            if (grid1["product2", i].Tag.ToString() != string.Empty)
                            {
                                if (Convert.ToInt64(grid1["product2", i].Tag) > 0)
                                {
                                    if (grid1["pk", i].Value.ToString() != string.Empty)
                                    {
                                        if (Convert.ToInt64(grid1["pk", i].Value) > 0)
                                        {
                                            if (grid1.Rows[i].DefaultCellStyle.BackColor == Color.LightGreen)
                                            {
                                                accepted = 1;
                                            }
                                            else
                                            {
                                                accepted = 0;
                                                grid1["finalQuantity", i].Tag = "0";
                                                grid1["finalQuantity", i].Value = "0";
                                            }

                                            M.PublicIUDThread("update TolidDastoorBody set depoPK = " + Convert.ToInt64(grid1["depo2", i].Tag) + ",finalQuantity = " + Convert.ToInt64(grid1["finalQuantity", i].Tag) + ",mojoodQuantity = " + Convert.ToInt64(grid1["mojood2", i].Tag) + ",productPK = " + Convert.ToInt64(grid1["product2", i].Tag) + ",quantity = " + Convert.ToInt64(grid1["littleUnitQuantity2", i].Tag) + ",littleUnitString = '" + Convert.ToString(grid1["littleUnitQuantity2", i].Value).Replace("'", "''") + "',unitPK = " + Convert.ToInt64(grid1["unit2", i].Tag) + ",accepted = " + accepted + " where pk = " + grid1["pk", i].Value, PublicVars.publicConString);

                                        }
                                    }
                                }
                            }
                        }
                    }

                    // aa lists the document types to remove, and here it holds only 64.
                    ArrayList aa = new ArrayList();
                    aa.Add(64);


                    // For edit, the old shenavar entries and documents of type 64 for this order
                    // are removed before Tolid posts them again. Otherwise the postings would be
                    // doubled.
                    SodooreAsnad.DeleteShenavar(sanadPK1, 64, PublicVars.fpCode);
                    SodooreAsnad.DeleteWithSomeType(sanadPK1, aa, PublicVars.fpCode);
                    string[] a = new string[1];
                    // The documents are posted again under the same pk, so the order keeps its pk
                    // across edits.
                    a = SodooreAsnad.Tolid(sanadPK1.ToString(), shenavarTbl1, PublicVars.fpCode);

                    Class1.SuccessMessage();
                    toolStripButton1.PerformClick();
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the order list modally. Once it closes, the Activated handler loads any order that
        /// was placed in sanadPK.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            DastoorList DL = new DastoorList("toliddastoor");
            DL.ShowDialog();
        }

        /// <summary>
        /// Loads a saved order into the form. It runs GetFormule first, so grid2 lists the formulas
        /// and the stored formula can be selected. Then it fills grid1 from the stored body rows
        /// and re-evaluates stock and cost as of the stored date.
        /// </summary>
        private void GetInfo()
        {
            try
            {
                // The grid-wide default goes to white. The per-row styles set below for accepted
                // rows take precedence over it.
                grid1.DefaultCellStyle.BackColor = Color.White;
                grid1.Rows.Clear();
                DataTable dtH = new DataTable();
                // The inner join on products means a header whose product row is missing returns
                // nothing, and then the header fields keep their current values.
                dtH = MainAction.PublicSelect("select TolidDastoorHeader.formuleQuantity,TolidDastoorHeader.code as dastoorCode,TolidDastoorHeader.quantity as dastoorQuantity,products.name as productName ,products.serialNo as productSerial,products.code as productCode,* from TolidDastoorHeader inner join products on TolidDastoorHeader.productPK = products.pk left join depo on TolidDastoorHeader.depoPK = depo.pk where TolidDastoorHeader.pk = " + sanadPK1);
                if (dtH.Rows.Count > 0)
                {
                    // formuleQuantity has to be set before the body loop below, which uses it to
                    // recompute base amounts.
                    formuleQuantity = Convert.ToDouble(dtH.Rows[0]["formuleQuantity"]);
                    nTextBox5.Text = dtH.Rows[0]["dastoorCode"].ToString();
                    // firstCode lets the save handler skip the uniqueness check while the code is
                    // unchanged.
                    firstCode = Convert.ToInt64(dtH.Rows[0]["dastoorCode"]);
                    nTextBox1.Text = dtH.Rows[0]["dastoorQuantity"].ToString();
                    textBox2.Tag = dtH.Rows[0]["productPK"].ToString();
                    textBox2.Text = dtH.Rows[0]["productCode"].ToString() + "-" + dtH.Rows[0]["productName"].ToString() + "-" + dtH.Rows[0]["productSerial"].ToString();
                    // The stored date is "date time", as written on save. The first 10 characters
                    // are the date, and the 8 after the space are the time.
                    calendar1.SetDate(dtH.Rows[0]["date"].ToString().Substring(0, 10));
                    // Substring(11, 8) needs at least 19 characters in the stored value. A shorter
                    // value throws, and the catch reports it before the body rows are loaded.
                    time21.SetTime(dtH.Rows[0]["date"].ToString().Substring(11, 8));
                    // GetFormule clears grid1 and grid2, which is why it runs before the body rows
                    // are loaded below.
                    GetFormule();
                    // The warehouse item is matched by comparing its Tag with the stored depoPK,
                    // both as strings.
                    for (int i = 0; i < radDropDownList1.Items.Count; i++)
                    {
                        if (radDropDownList1.Items[i].Tag.ToString() == dtH.Rows[0]["depoPK"].ToString())
                        {
                            radDropDownList1.SelectedIndex = i;
                            break;
                        }
                    }

                    // The shared table is cleared and then replaced by the stored shenavar. An
                    // empty or "0" value leaves it empty.
                    shenavarTbl1.Rows.Clear();
                    if (dtH.Rows[0]["shenavar"].ToString() != string.Empty)
                    {
                        if (dtH.Rows[0]["shenavar"].ToString() != "0")
                        {
                            shenavarTbl1 = Class1.MakeStringToShenavar(dtH.Rows[0]["shenavar"].ToString());
                        }
                    }

                    // Setting grid2's current cell selects the stored formula, which the save
                    // handler later reads for formulePK.
                    for (int i = 0; i < grid2.Rows.Count; i++)
                    {
                        if (grid2["pkf", i].Value.ToString() == dtH.Rows[0]["formulePK"].ToString())
                        {
                            grid2.CurrentCell = grid2["codef", i];
                            break;
                        }
                    }
                }


                DataTable dt = new DataTable();
                // Body rows come from TolidDastoorBody joined to products, depo and ProductsUnits.
                // The inner join on products drops body rows whose product no longer exists.
                dt = MainAction.PublicSelect("select ProductsUnits.name as unitName,TolidDastoorBody.pk as dastoorPK,products.name as productName,products.code as productCode ,products.serialNo as productSerial,depo.name as depoName,*  from TolidDastoorBody inner join products on TolidDastoorBody.productPK = products.pk left join depo on TolidDastoorBody.depoPK = depo.pk left join ProductsUnits on ProductsUnits.pk = TolidDastoorBody.unitPK where headerPK = " + sanadPK1 + " order by TolidDastoorBody.pk");
                if (dt.Rows.Count > 0)
                {
                    // basePK holds the product of the last main row seen, for the substitutes that
                    // follow it.
                    Int64 basePK = 0;
                    // Body rows are read in pk order, which is insert order. So a main row comes
                    // before its substitutes, and basePK carries over to the substitutes that
                    // follow it.
                    grid1.Rows.Add(dt.Rows.Count);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // isReplace is compared as text, so it has to read "0" or "1". A row with
                        // any other value stays blank in the grid.
                        if (dt.Rows[i]["isReplace"].ToString() == "0")
                        {
                            grid1["pk", i].Value = dt.Rows[i]["dastoorPK"];
                            grid1["product2", i].Tag = "0";
                            grid1["product", i].Tag = dt.Rows[i]["productPK"];
                            grid1["basePK", i].Value = dt.Rows[i]["productPK"];
                            basePK = Convert.ToInt64(dt.Rows[i]["productPK"]);
                            grid1["product", i].Value = dt.Rows[i]["productCode"] + "-" + dt.Rows[i]["productName"];
                            grid1["serial", i].Value = dt.Rows[i]["productSerial"];
                            grid1["depo", i].Tag = dt.Rows[i]["depoPK"];
                            grid1["depo", i].Value = dt.Rows[i]["depoName"];
                            // The stored quantity is a whole number, because the save handler
                            // rounds it. It goes into the Tag used for the stock comparison.
                            grid1["littleUnitQuantity", i].Tag = dt.Rows[i]["quantity"];
                            grid1["littleUnitQuantity", i].Value = dt.Rows[i]["littleUnitString"].ToString();
                            // The base amount is recomputed per formula batch as the stored
                            // quantity times the batch size divided by the ordered amount.
                            // Example: 50 stored for an order of 10 with a batch of 1 gives 5.
                            grid1["baseQuantity", i].Value = Convert.ToDouble(dt.Rows[i]["quantity"]) * formuleQuantity / Convert.ToDouble(nTextBox1.SimpleText);
                            // The stored stock is shown first, and MojoodiCalc below replaces it
                            // with a fresh count.
                            grid1["mojood", i].Tag = dt.Rows[i]["mojoodquantity"];
                            grid1["mojood", i].Value = dt.Rows[i]["mojoodquantity"];
                            grid1["finalQuantity", i].Tag = dt.Rows[i]["finalQuantity"];
                            grid1["finalQuantity", i].Value = dt.Rows[i]["finalQuantity"];
                            grid1["unit", i].Tag = dt.Rows[i]["unitPK"];
                            grid1["unit", i].Value = dt.Rows[i]["unitName"];
                            grid1["accepted", i].Value = dt.Rows[i]["accepted"];
                        }

                        if (dt.Rows[i]["isReplace"].ToString() == "1")
                        {
                            grid1["pk", i].Value = dt.Rows[i]["dastoorPK"];
                            // Both product Tags are set to "0" first, and then product2 gets the
                            // real pk, so the row ends up as a substitute.
                            grid1["product", i].Tag = "0";
                            grid1["product2", i].Tag = "0";
                            grid1["basePK", i].Value = basePK;
                            grid1["product2", i].Tag = dt.Rows[i]["productPK"];
                            grid1["product2", i].Value = dt.Rows[i]["productCode"] + "-" + dt.Rows[i]["productName"];
                            grid1["serial2", i].Value = dt.Rows[i]["productSerial"];
                            grid1["depo2", i].Tag = dt.Rows[i]["depoPK"];
                            grid1["depo2", i].Value = dt.Rows[i]["depoName"];
                            grid1["littleUnitQuantity2", i].Tag = dt.Rows[i]["quantity"];
                            grid1["littleUnitQuantity2", i].Value = dt.Rows[i]["littleUnitString"].ToString();
                            grid1["baseQuantity2", i].Value = Convert.ToDouble(dt.Rows[i]["quantity"]) * formuleQuantity / Convert.ToDouble(nTextBox1.SimpleText);
                            grid1["mojood2", i].Tag = dt.Rows[i]["mojoodquantity"];
                            grid1["mojood2", i].Value = dt.Rows[i]["mojoodquantity"];
                            grid1["finalQuantity", i].Tag = dt.Rows[i]["finalQuantity"];
                            grid1["finalQuantity", i].Value = dt.Rows[i]["finalQuantity"];
                            grid1["unit2", i].Tag = dt.Rows[i]["unitPK"];
                            grid1["unit2", i].Value = dt.Rows[i]["unitName"];
                            grid1["accepted", i].Value = dt.Rows[i]["accepted"];
                        }

                        // Green is restored from the stored flag before the recalculation below,
                        // which can then turn rows red or move a group's choice to a substitute.
                        if (dt.Rows[i]["accepted"].ToString() == "1")
                        {
                            grid1.Rows[i].DefaultCellStyle.BackColor = Color.LightGreen;
                        }
                    }
                    // Stock is recalculated, so colours and final amounts reflect the current
                    // stock rather than what was saved.
                    MojoodiCalc();
                    CalcAction();
                    CalcBTS();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void nTextBox5_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets each row's final amount to 0, as a number in the Tag and as text in the Value. The
        /// F5 handler calls it before recalculating.
        /// </summary>
        private void SetAllFinalQuantityToZero()
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                grid1["finalQuantity", i].Tag = 0;
                grid1["finalQuantity", i].Value = "0";
            }
        }

        /// <summary>
        /// Turns every row white, which clears both green choices and red shortages. Row colours
        /// are the only record of those states.
        /// </summary>
        private void ChangeAllRowsColorToWhite()
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// F5 on a warehouse cell opens the warehouse search. The static depoPK carries the choice
        /// back. All final amounts and colours are reset before the selection is recalculated, and
        /// depoPK is zeroed so it is not reused.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // Only the depo and depo2 columns react to F5. A key on any other column does
                // nothing here.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depo")
                {
                    if (grid1["depo", grid1.CurrentCell.RowIndex].Tag != null)
                    {
                        // The row needs a warehouse already set, so rows without a material in
                        // this column are skipped.
                        if (Convert.ToInt64(grid1["depo", grid1.CurrentCell.RowIndex].Tag) > 0)
                        {
                            // The search gets the row's product pk together with the form key.
                            DepoSearch1 D = new DepoSearch1("TolidDastoor", Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                            D.ShowDialog();
                            if (depoPK > 0)
                            {
                                // All rows are reset, not just this one, so every group is judged
                                // again by CalcAction. Earlier substitute choices return only
                                // through CalcActionReplace, for main rows that are still short.
                                SetAllFinalQuantityToZero();
                                ChangeAllRowsColorToWhite();

                                grid1["depo", grid1.CurrentCell.RowIndex].Tag = depoPK;
                                grid1["depo", grid1.CurrentCell.RowIndex].Value = Class1.GetDepoName(depoPK);
                                // Here stock is counted up to the date and time. MojoodiCalc
                                // counts up to the date only.
                                grid1["mojood", grid1.CurrentCell.RowIndex].Tag = Cardex.CardexQuick(depoPK, Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag), "1300/01/01", calendar1.GetDate() + " " + time21.GetTime(), PublicVars.fpCode);
                                grid1["mojood", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["mojood", grid1.CurrentCell.RowIndex].Tag.ToString());
                                depoPK = 0;
                                // Only CalcAction runs after the change. The cost columns and the
                                // totals in label7 and label8 are not recomputed here.
                                CalcAction();
                            }
                        }
                    }
                }

                // The depo2 branch does the same for a substitute row, writing mojood2.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depo2")
                {
                    if (grid1["depo2", grid1.CurrentCell.RowIndex].Tag != null)
                    {
                        if (Convert.ToInt64(grid1["depo2", grid1.CurrentCell.RowIndex].Tag) > 0)
                        {
                            DepoSearch1 D = new DepoSearch1("TolidDastoor", Convert.ToInt64(grid1["product2", grid1.CurrentCell.RowIndex].Tag));
                            D.ShowDialog();
                            if (depoPK > 0)
                            {
                                SetAllFinalQuantityToZero();
                                ChangeAllRowsColorToWhite();

                                grid1["depo2", grid1.CurrentCell.RowIndex].Tag = depoPK;
                                grid1["depo2", grid1.CurrentCell.RowIndex].Value = Class1.GetDepoName(depoPK);
                                grid1["mojood2", grid1.CurrentCell.RowIndex].Tag = Cardex.CardexQuick(depoPK, Convert.ToInt64(grid1["product2", grid1.CurrentCell.RowIndex].Tag), "1300/01/01", calendar1.GetDate() + " " + time21.GetTime(), PublicVars.fpCode);
                                grid1["mojood2", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["mojood2", grid1.CurrentCell.RowIndex].Tag.ToString());
                                depoPK = 0;
                                CalcAction();
                            }
                        }
                    }
                }
            }
        }

        private void TolidDastoor_KeyDown(object sender, KeyEventArgs e)
        {
            // The key goes to the application-wide handler first, then Insert, F2 and Ctrl+D run
            // new, save and delete.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Insert)
            {
                toolStripButton1.PerformClick();
            }

            if (e.KeyCode == Keys.F2)
            {
                toolStripButton8.PerformClick();
            }

            // Ctrl+D runs the delete handler, which still asks for confirmation before anything is
            // removed.
            if (e.KeyCode == Keys.D && e.Control == true)
            {
                toolStripButton3.PerformClick();
            }
        }

        /// <summary>
        /// Opens the form in new-order mode.
        /// </summary>
        private void TolidDastoor_Shown(object sender, EventArgs e)
        {
            toolStripButton1.PerformClick();
        }

        /// <summary>
        /// Clears the colour and final amount of a main material and all its substitutes that share
        /// the same basePK.
        /// </summary>
        private void unTikBasePK(Int64 basePK)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                // Convert.ToInt64 turns an empty basePK cell into 0, so a call with 0 would also
                // reset rows that have no basePK.
                if (Convert.ToInt64(grid1["basePK", i].Value) == basePK)
                {
                    grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    grid1["finalQuantity", i].Tag = 0;
                    grid1["finalQuantity", i].Value = "0";
                }
            }
        }

        /// <summary>
        /// Lets the user pick a row of a group as the material to use, but only when its stock
        /// covers its need. The rest of the group is cleared first, so only one row per group stays
        /// green.
        /// </summary>
        private void ازاینکالااستفادهکنToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A main row is judged by mojood and littleUnitQuantity, and a substitute by
                // mojood2 and littleUnitQuantity2. Because the other product Tag is "0", only one
                // of the two blocks applies to a row.
                if (grid1["product", grid1.CurrentCell.RowIndex].Tag != null)
                {
                    if (Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag) > 0)
                    {
                        // Equal stock and need are enough, as in CalcAction. Example: stock 10 and
                        // need 10 is accepted, while stock 9 leaves the group unchanged.
                        if (Convert.ToDouble(grid1["mojood", grid1.CurrentCell.RowIndex].Tag) >= Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag))
                        {
                            // The group is found by basePK, which a main row and its substitutes
                            // share.
                            unTikBasePK(Convert.ToInt64(grid1["basePK", grid1.CurrentCell.RowIndex].Value));
                            grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.LightGreen;
                            grid1["finalQuantity", grid1.CurrentCell.RowIndex].Tag = grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag;
                            // The final amount text here is formatted with Class1.money, while
                            // CalcAction shows the raw number.
                            grid1["finalQuantity", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["finalQuantity", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                }

                if (grid1["product2", grid1.CurrentCell.RowIndex].Tag != null)
                {
                    if (Convert.ToInt64(grid1["product2", grid1.CurrentCell.RowIndex].Tag) > 0)
                    {
                        if (Convert.ToDouble(grid1["mojood2", grid1.CurrentCell.RowIndex].Tag) >= Convert.ToDouble(grid1["littleUnitQuantity2", grid1.CurrentCell.RowIndex].Tag))
                        {
                            unTikBasePK(Convert.ToInt64(grid1["basePK", grid1.CurrentCell.RowIndex].Value));
                            grid1.Rows[grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.LightGreen;
                            grid1["finalQuantity", grid1.CurrentCell.RowIndex].Tag = grid1["littleUnitQuantity2", grid1.CurrentCell.RowIndex].Tag;
                            grid1["finalQuantity", grid1.CurrentCell.RowIndex].Value = Class1.money(grid1["finalQuantity", grid1.CurrentCell.RowIndex].Tag.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {

                // Requires the "toliddastoordelete" right before the confirmation is shown.
                if (Class1.HasAccessIUD("toliddastoordelete") == true)
                {
                }
                else
                {
                    MessageBox.Show("شما اجازه حذف ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                // The history entry is written before the deletions. Body rows are deleted before
                // the header, then the shenavar entries and documents of type 64 are removed.
                if (MessageBox.Show("آیا مطمئن هستید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    string namef = string.Empty;
                    // With no formulas listed, the formula name in the history entry is left
                    // empty.
                    if (grid2.Rows.Count > 0)
                    {
                        namef = grid2["namef", grid2.CurrentCell.RowIndex].Value.ToString();
                    }

                    UsersHistory.Reset();
                    UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    // The warehouse part reads SelectedItem.Value, so with no warehouse selected
                    // this line throws, and nothing is deleted.
                    UsersHistory.UsersHistory_description = "حذف دستور تولید شماره  " + nTextBox5.SimpleText + " | کالای ساخته شده : " + textBox2.Text.Trim() + " | تعداد ساخته شده : " + nTextBox1.SimpleText + " | تاریخ : " + calendar1.GetDate() + " | انبار : " + radDropDownList1.SelectedItem.Value + " | فرمول : " + namef;
                    UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    UsersHistory.UsersHistory_userName = PublicVars.userName;
                    UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    UsersHistory.UsersHistory_source = "tolid";
                    UsersHistory.Insert(PublicVars.publicConString);

                    MainAction M = new MainAction();
                    // Both deletes use sanadPK1 and are limited to the current fiscal period. For
                    // an unsaved new order sanadPK1 is 0.
                    M.PublicIUDThread("delete from TolidDastoorBody where headerPK = "+sanadPK1+" and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);
                    M.PublicIUDThread("delete from TolidDastoorHeader where PK = " + sanadPK1 + " and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);

                    // SodooreAsnad.Delete is used here, while edit uses DeleteWithSomeType with
                    // the same type 64.
                    SodooreAsnad.DeleteShenavar(sanadPK1, 64, PublicVars.fpCode);
                    SodooreAsnad.Delete(sanadPK1, 64, PublicVars.fpCode);
                    // Here the form is reset before the success message, the opposite order to
                    // save.
                    toolStripButton1.PerformClick();

                    Class1.SuccessMessage();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void nTextBox1_TextChanged(object sender, EventArgs e)
        {
              
        }

        /// <summary>
        /// Exports grid1 through Class1.ExportToExcel.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(grid1);
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the table before the dialog opens, so the dialog shows the current
                // warehouses.
                SetShenavarElements();
                // The dialog gets the static table object itself. Because save rebuilds the
                // FactorVazn group first, the entries of that group are recreated from the grid on
                // each save.
                Shenavar sh = new Shenavar(TolidDastoor.shenavarTbl1,"toliddastoor");
                sh.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
