/*
 * Edits one anbarToAnbar document: the rows that share a sanadNo in the current fiscal period,
 * each moving a quantity of one product from depoSource to depoDestination. GetInfo loads those
 * rows into grid1 and sets status to "edit", or clears the grid and sets "new" when the number has
 * no rows. toolStripButton2_Click checks the grid, inserts or updates rows, and then reloads
 * through GetInfo. Lookups that open a search dialog set wichFocus first, and
 * AnbarToAnbar_Activated later writes the public static product and depo fields into the current
 * row for that column. deletedRowsPK, shenavarTbl and calendar2.Tag carry state between loading,
 * editing and saving, so a save works on whatever the last load or new-document reset left in
 * them.
 */
using NumericTextBox;
using Public;
using Public.DBManagement;
using Public.DBManagement.MainDB;
using Reports.BTS;
using Reports.Cardex;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MainDB = Public.DBManagement.MainDB;

namespace Kharidforoosh
{
    public partial class AnbarToAnbar : Form
    {
        /// <summary>
        /// Windows message codes for a plain key press and for a system key press (Alt held, or
        /// F10). ProcessCmdKey redirects only keys that arrive through these two messages; anything
        /// else falls through to the base handling.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        /// <summary>
        /// Public static fields that code outside this form can set and that AnbarToAnbar_Activated
        /// reads. The product values go into the current row when wichFocus is "product", and the
        /// depo values go into depoSource or depoDestination by the same flag. Because they are
        /// static, every open instance of this form shares them.
        /// </summary>
        public static string productPk;
        public static string productCode;
        public static string productName;
        public static string depoPk;
        public static string depoCode;
        public static string serial1 = string.Empty;
        /// <summary>
        /// Set to true when grid1 gets focus, and only nTextBox1_Enter sets it back to false. While
        /// it is true, ProcessCmdKey takes over Enter and the arrow keys, and F5 in
        /// AnbarToAnbar_KeyDown does not open the document list.
        /// </summary>
        private bool focusToGrid;
        public static string depoName = string.Empty;
        /// <summary>
        /// A document number placed here from outside is loaded on the next activation. It is then
        /// reset to empty, so the same number loads only once.
        /// </summary>
        public static string sanadNo = string.Empty;
        /// <summary>
        /// Rows for the shenavar dialog, kept for the whole document. They are cleared on a new
        /// document, rebuilt from the first saved row in GetInfo, refreshed with the grid's depos
        /// by SetShenavarElements, and serialized into every saved line.
        /// </summary>
        public static DataTable shenavarTbl = new DataTable();
        /// <summary>
        /// Names the grid column a search dialog was opened for: "product", "deposource" or
        /// "depodestination". Activated clears it only after it has written a non-empty code into
        /// the row.
        /// </summary>
        private string wichFocus = string.Empty;
        /// <summary>
        /// Holds "new" or "edit". GetInfo and toolStripButton1_Click set it, and
        /// toolStripButton2_Click uses it to choose between the insert path and the update path.
        /// </summary>
        private string status = string.Empty;
        private double topQuantity = 0;
        /// <summary>
        /// Rows to import, which SetFactorFromExcel reads by the column names "code", "depoSource",
        /// "depoDestination" and "quantity". The single-document import clears it before opening
        /// DataImport, so rows from an earlier import are not appended again.
        /// </summary>
        public static DataTable ExcelToFactorDT = new DataTable();
        private bool rowDeleted = false;
        /// <summary>
        /// Keys of saved lines that toolStripButton8 removed from the grid. An edit save deletes
        /// these keys from anbarToAnbar and then empties the list. The new-document reset and
        /// GetInfo also clear it, so keys from one document never reach another.
        /// </summary>
        private ArrayList deletedRowsPK = new ArrayList();

        public AnbarToAnbar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the index of the first visible column after currentColIndex, or 0 when none
        /// follows; callers treat 0 as "wrap to the next row". Example: with columns 0 to 5 and
        /// column 3 hidden, input 2 gives 4 and input 5 gives 0.
        /// </summary>
        public int getNextVisibleColIndex(int currentColIndex)
        {
            int index = 0;
            for (int i = currentColIndex + 1; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Visible)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns the first visible column before currentColIndex, scanning down to index 1.
        /// Column 0 is never tested because 0 is also the fallback result. Example: with column 2
        /// hidden, input 3 gives 1, and input 1 gives 0.
        /// </summary>
        public int getPrevVisibleColIndex(int currentColIndex)
        {
            int index = 0;
            for (int i = currentColIndex - 1; i > 0; i--)
            {
                if (grid1.Columns[i].Visible)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// While grid1 owns the keyboard, Enter and the arrow keys are handled here before the grid
        /// sees them, and returning true swallows them. Each move sits in its own try block.
        /// Stepping past the first or last row makes the indexer throw, the exception is ignored,
        /// and the current cell stays where it was.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (this.focusToGrid)
            {
                if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
                {
                    switch (keyData)
                    {
                        case Keys.Enter:

                            try
                            {
                                // Counts the visible columns, which the end-of-line test below
                                // needs.
                                int n = 0;
                                for (int i = 0; i < grid1.Columns.Count; i++)
                                {
                                    if (grid1.Columns[i].Visible)
                                    {
                                        n++;
                                    }
                                }
                                int index = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                // No visible column follows the current one, so focus wraps to
                                // column 0 of the next row. Example: from the last visible column
                                // of row 2, focus lands on row 3, column 0. On the last row this
                                // indexer throws and the cell does not move.
                                if (index == 0)
                                {
                                    grid1.CurrentCell = grid1[index, grid1.CurrentCell.RowIndex + 1];
                                }
                                else
                                {
                                    grid1.CurrentCell = grid1[index, grid1.CurrentCell.RowIndex];
                                }
                                // A second wrap, taken when the current column index equals the
                                // visible-column count plus one. Example: with 7 visible columns,
                                // landing on column 8 moves on to column 0 of the next row.
                                if (grid1.CurrentCell.ColumnIndex == (n + 1))
                                {
                                    grid1.CurrentCell = grid1[0, grid1.CurrentCell.RowIndex + 1];
                                }
                            }
                            catch
                            {
                            }

                            return true;

                        // Right steps to the previous visible column and Left to the next one,
                        // which is the reverse of index order. At the edge the fallback index 0 is
                        // used.
                        case Keys.Right:

                            try
                            {
                                int index = getPrevVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                grid1.CurrentCell = grid1[index, grid1.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }

                            return true;

                        case Keys.Left:

                            try
                            {
                                int index = getNextVisibleColIndex(grid1.CurrentCell.ColumnIndex);
                                grid1.CurrentCell = grid1[index, grid1.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }

                            return true;

                        // Up and Down keep the column and change the row by one. Beyond the first
                        // or last row the indexer throws, and the catch leaves the cell where it
                        // was.
                        case Keys.Up:

                            try
                            {
                                grid1.CurrentCell = grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex - 1];
                            }
                            catch
                            {
                            }

                            return true;

                        case Keys.Down:

                            try
                            {
                                grid1.CurrentCell = grid1[grid1.CurrentCell.ColumnIndex, grid1.CurrentCell.RowIndex + 1];
                            }
                            catch
                            {
                            }

                            return true;

                    }
                }
            }
            // Outside the grid, or for any other key or message, normal processing applies.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs after a cell passes validation and does all per-cell work for the current column.
        /// That work is: copying depos down from the line above, resolving typed product and depo
        /// codes, showing the quantity limit, warning about a repeated product, and normalizing the
        /// quantity. A lookup that fails opens a search dialog, and the choice arrives later
        /// through AnbarToAnbar_Activated. Most column tests read grid1.CurrentCell, while the depo
        /// copy uses e.RowIndex.
        /// </summary>
        private void grid1_CellValidated(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            DataTable dtSetting = new DataTable();
            // The period's settingKharidForoosh row is read on every validation. Rows[0] needs at
            // least one row for the period, and an exception here is not caught inside this
            // method.
            dtSetting = MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
            // When showDepo is "0", any row after the first inherits missing depos from the line
            // above. A null pk is copied from above unconditionally. An empty pk is copied only
            // when the line above has a non-empty value, so a blank is not passed down.
            if (dtSetting.Rows[0]["showDepo"].ToString() == "0")
            {
                if (e.RowIndex != 0)
                {
                    if (this.grid1["depoSourcePK", e.RowIndex].Value == null)
                    {
                        // The pk cell, the display text ("code name") and the display cell's Tag
                        // (the bare code) are copied together, so the three stay consistent.
                        this.grid1["depoSourcePK", e.RowIndex].Value = this.grid1["depoSourcePK", e.RowIndex - 1].Value;
                        this.grid1["depoSource", e.RowIndex].Value = this.grid1["depoSource", e.RowIndex - 1].Value;
                        this.grid1["depoSource", e.RowIndex].Tag = this.grid1["depoSource", e.RowIndex - 1].Tag;
                    }
                    if (Convert.ToString(this.grid1["depoSourcePK", e.RowIndex].Value) == string.Empty)
                    {
                        if (Convert.ToString(this.grid1["depoSourcePK", e.RowIndex - 1].Value) != string.Empty)
                        {
                            this.grid1["depoSourcePK", e.RowIndex].Value = this.grid1["depoSourcePK", e.RowIndex - 1].Value;
                            this.grid1["depoSource", e.RowIndex].Value = this.grid1["depoSource", e.RowIndex - 1].Value;
                            this.grid1["depoSource", e.RowIndex].Tag = this.grid1["depoSource", e.RowIndex - 1].Tag;
                        }
                    }
                    if (this.grid1["depoDestinationPK", e.RowIndex].Value == null)
                    {
                        this.grid1["depoDestinationPK", e.RowIndex].Value = this.grid1["depoDestinationPK", e.RowIndex - 1].Value;
                        this.grid1["depoDestination", e.RowIndex].Value = this.grid1["depoDestination", e.RowIndex - 1].Value;
                        this.grid1["depoDestination", e.RowIndex].Tag = this.grid1["depoDestination", e.RowIndex - 1].Tag;
                    }
                    if (Convert.ToString(this.grid1["depoDestinationPK", e.RowIndex].Value) == string.Empty)
                    {
                        if (Convert.ToString(this.grid1["depoDestinationPK", e.RowIndex - 1].Value) != string.Empty)
                        {
                            this.grid1["depoDestinationPK", e.RowIndex].Value = this.grid1["depoDestinationPK", e.RowIndex - 1].Value;
                            this.grid1["depoDestination", e.RowIndex].Value = this.grid1["depoDestination", e.RowIndex - 1].Value;
                            this.grid1["depoDestination", e.RowIndex].Tag = this.grid1["depoDestination", e.RowIndex - 1].Tag;
                        }
                    }
                }
            }

            // Product
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
            {
                // A null, a single space or an empty product cell opens the product search.
                // Setting wichFocus first tells Activated which column receives the choice.
                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value == null)
                {
                    wichFocus = "product";
                    List<int> ls = new List<int>();
                    ls.Add(1);
                    ProductSearch1 pro1 = new ProductSearch1("AnbarToAnbar", ls);
                    pro1.ShowDialog();
                }
                else
                {
                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value.ToString() == " ")
                    {
                        wichFocus = "product";
                        List<int> ls = new List<int>();
                        ls.Add(1);
                        ProductSearch1 pro1 = new ProductSearch1("AnbarToAnbar", ls);
                        pro1.ShowDialog();
                    }
                    else
                    {
                        if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value.ToString() == string.Empty)
                        {
                            wichFocus = "product";
                            List<int> ls = new List<int>();
                            ls.Add(1);
                            ProductSearch1 pro1 = new ProductSearch1("AnbarToAnbar", ls);
                            pro1.ShowDialog();
                        }
                        else
                        {
                            // A numeric entry is taken as a product code and looked up in the
                            // period. A match turns the cell into "code name", stores the code in
                            // Tag, and fills kalaPK and serial. Non-numeric text, such as a cell
                            // already showing "code name", is left as it is, so revisiting a
                            // filled cell does not search again.
                            if (Class1.IsNumber(this.grid1["product", this.grid1.CurrentCell.RowIndex].Value.ToString()))
                            {
                                DataTable dt3 = new DataTable();
                                dt3 = MainAction.PublicSelect("select * from products where fpCode = " + PublicVars.fpCode + " and code = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value);
                                // A numeric code with no product in this period opens the search
                                // instead of leaving an unresolved code in the cell.
                                if (dt3.Rows.Count < 1)
                                {
                                    wichFocus = "product";
                                    List<int> ls = new List<int>();
                                    ls.Add(1);
                                    ProductSearch1 pro1 = new ProductSearch1("AnbarToAnbar", ls);
                                    pro1.ShowDialog();
                                }
                                else
                                {
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value = dt3.Rows[0]["code"].ToString() + " " + dt3.Rows[0]["name"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag = dt3.Rows[0]["code"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaPK"].Value = dt3.Rows[0]["pk"].ToString();
                                    grid1.Rows[grid1.CurrentCell.RowIndex].Cells["serial"].Value = dt3.Rows[0]["serialNo"].ToString();
                                }
                            }
                        }
                    }
                }
            }
            // depoSource resolves like product, with one difference. Non-numeric text is looked up
            // by the code kept in Tag, so a cell already showing "code name" is refreshed from the
            // depo table instead of being ignored. A code with no match opens the depo search.
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depoSource")
            {
                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Value == null)
                {
                    wichFocus = "deposource";
                    DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                    d.ShowDialog();
                }
                else
                {
                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Value.ToString() == string.Empty)
                    {
                        wichFocus = "deposource";
                        DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                        d.ShowDialog();
                    }
                    else
                    {
                        DataTable dt3 = new DataTable();
                        if (Class1.IsNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Value.ToString()))
                        {
                            dt3 = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode + " and code = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Value);
                            if (dt3.Rows.Count > 0)
                            {
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Value = dt3.Rows[0]["code"].ToString() + " " + dt3.Rows[0]["name"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Tag = dt3.Rows[0]["code"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSourcePK"].Value = dt3.Rows[0]["pk"].ToString();
                            }
                            else
                            {
                                wichFocus = "deposource";
                                DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                                d.ShowDialog();
                            }
                        }
                        else
                        {
                            // Lookup by the stored Tag code; the displayed text is not parsed.
                            dt3 = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode + " and code = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Tag);
                            if (dt3.Rows.Count < 1)
                            {
                                wichFocus = "deposource";
                                DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                                d.ShowDialog();
                            }
                            else
                            {
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Value = dt3.Rows[0]["code"].ToString() + " " + dt3.Rows[0]["name"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Tag = dt3.Rows[0]["code"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSourcePK"].Value = dt3.Rows[0]["pk"].ToString();
                            }
                        }
                    }
                }
            }
            // Applies to a product cell whose row has no quantity yet (quantity Tag is null) but
            // does have a kalaPK. Cardex.CardexQuick is called with the row's source depo pk,
            // kalaPK, fixed wide date bounds and the period, and the number it returns is shown as
            // the allowed maximum. Convert.ToInt64 turns a null source depo into 0. Any exception
            // is swallowed.
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
            {
                try
                {
                    if (this.grid1["quantity", grid1.CurrentCell.RowIndex].Tag != null)
                    {
                    }
                    else
                    {
                        if (this.grid1["kalapk", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            double d = Cardex.CardexQuick(Convert.ToInt64(this.grid1["deposourcepk", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(this.grid1["kalapk", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", PublicVars.fpCode);
                            MessageBox.Show("حداکثر تعداد مجاز :  " + d, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch
                {
                }
            }
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (Convert.ToDouble(this.grid1["kalapk", i].Value) == Convert.ToDouble(this.grid1["kalaPK", grid1.CurrentCell.RowIndex].Value))
                    {
                        if (grid1.CurrentCell.RowIndex == i)
                        {
                        }
                        else
                        {
                            MessageBox.Show("این کالا در خط شماره  " + (i + 1) + " تکرار شده است ");
                        }
                    }
                }
            }

            // depoDestination follows the same resolution as depoSource and writes
            // depoDestinationPK.
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "depoDestination")
            {
                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Value == null)
                {
                    wichFocus = "depodestination";
                    DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                    d.ShowDialog();
                }
                else
                {
                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Value.ToString() == string.Empty)
                    {
                        wichFocus = "depodestination";
                        DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                        d.ShowDialog();
                    }
                    else
                    {
                        DataTable dt3 = new DataTable();
                        if (Class1.IsNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Value.ToString()))
                        {
                            dt3 = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode + " and code = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Value);
                            if (dt3.Rows.Count > 0)
                            {
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Value = dt3.Rows[0]["code"].ToString() + " " + dt3.Rows[0]["name"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Tag = dt3.Rows[0]["code"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestinationPK"].Value = dt3.Rows[0]["pk"].ToString();
                            }
                            else
                            {
                                wichFocus = "depodestination";
                                DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                                d.ShowDialog();
                            }
                        }
                        else
                        {
                            dt3 = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode + " and code = " + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Tag);
                            if (dt3.Rows.Count < 1)
                            {
                                wichFocus = "depodestination";
                                DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                                d.ShowDialog();
                            }
                            else
                            {
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Value = dt3.Rows[0]["code"].ToString() + " " + dt3.Rows[0]["name"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Tag = dt3.Rows[0]["code"].ToString();
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestinationPK"].Value = dt3.Rows[0]["pk"].ToString();
                            }
                        }
                    }
                }
            }
            // Non-numeric quantity text is replaced with "0" in both Value and Tag. A null or
            // empty cell is left alone, so the save check reports it as missing.
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "quantity")
            {
                if (this.grid1["quantity", e.RowIndex].Value != null && this.grid1["quantity", e.RowIndex].Value.ToString() != string.Empty)
                    if (!Class1.IsNumber(this.grid1["quantity", grid1.CurrentCell.RowIndex].Value.ToString()))
                    {
                        this.grid1["quantity", grid1.CurrentCell.RowIndex].Value = "0";
                        this.grid1["quantity", grid1.CurrentCell.RowIndex].Tag = "0";
                    }
            }
            // Tag keeps the quantity with commas removed, which is the form read by every save, by
            // printing and by the filter. Value is then rebuilt from Tag through Class1.money.
            // Example: typing 1250 stores Tag "1250" and displays Class1.money("1250").
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "quantity")
            {
                if (this.grid1["quantity", grid1.CurrentCell.RowIndex].Value != null)
                {
                    this.grid1["quantity", grid1.CurrentCell.RowIndex].Tag = this.grid1["quantity", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                }
            }
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "quantity")
            {
                if (this.grid1["quantity", grid1.CurrentCell.RowIndex].Tag != null)
                {
                    this.grid1["quantity", grid1.CurrentCell.RowIndex].Value = Class1.money(this.grid1["quantity", grid1.CurrentCell.RowIndex].Tag.ToString());
                }
            }
        }

        /// <summary>
        /// Runs whenever the form becomes active, including when a modal dialog opened by this form
        /// closes. A pending sanadNo is loaded first. Then, if wichFocus names a column, the
        /// matching static values are written into the current grid1 row.
        /// </summary>
        private void AnbarToAnbar_Activated(object sender, EventArgs e)
        {
            if (sanadNo != string.Empty)
            {
                nTextBox1.Text = sanadNo;
                // Cleared before GetInfo runs, so the next activation does not load the same
                // number again.
                sanadNo = string.Empty;

                GetInfo();
                calendar2.Focus();
            }
            if (wichFocus != null)
            {
                if (wichFocus == "product")
                {
                    // A product is written only when the code is non-empty. Afterwards the code,
                    // the name and wichFocus are cleared, so the next activation does nothing.
                    // With an empty code, wichFocus stays set.
                    if (productCode != string.Empty)
                    {
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value = productCode + " " + productName;
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag = productCode;
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaPK"].Value = productPk;
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["serial"].Value = serial1;
                        this.grid1.Columns["Product"].Selected = true;
                        productCode = string.Empty;
                        productName = string.Empty;
                        wichFocus = string.Empty;
                    }
                }
                // The source and destination depo branches share depoCode, depoName and depoPk;
                // wichFocus decides which column receives them.
                if (wichFocus == "deposource")
                {
                    if (depoCode != string.Empty)
                    {
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Value = depoCode + " " + depoName;
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSource"].Tag = depoCode;
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoSourcePK"].Value = depoPk;
                        this.grid1.Columns["depoSource"].Selected = true;
                        depoCode = string.Empty;
                        depoName = string.Empty;
                        wichFocus = string.Empty;
                    }
                }
                if (wichFocus == "depodestination")
                {
                    if (depoCode != string.Empty)
                    {
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depodestination"].Value = depoCode + " " + depoName;
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestination"].Tag = depoCode;
                        this.grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depoDestinationPK"].Value = depoPk;
                        this.grid1.Columns["depoDestination"].Selected = true;
                        depoCode = string.Empty;
                        depoName = string.Empty;
                        wichFocus = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the current user's saved column choices for this form and period from
        /// colsVisible. When any rows exist, every column is hidden first and only the named ones
        /// are shown again, with names compared case-insensitively. With no rows, the existing
        /// visibility is left unchanged.
        /// </summary>
        void SetVisibleCols()
        {
            DataTable dt2 = new DataTable();
            dt2 = MainAction.PublicSelect("select * from colsVisible where userPK = " + PublicVars.userPK + " and source = 'anbartoanbar' and fpCode = " + PublicVars.fpCode);
            if (dt2.Rows.Count > 0)
            {
                for (int i = 0; i < grid1.Columns.Count; i++)
                {
                    grid1.Columns[i].Visible = false;
                }

                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    for (int j = 0; j < grid1.Columns.Count; j++)
                    {
                        if (dt2.Rows[i]["colName"].ToString().ToLower() == grid1.Columns[j].Name.ToLower())
                        {
                            grid1.Columns[j].Visible = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entering the grid hands Enter and the arrow keys over to ProcessCmdKey.
        /// </summary>
        private void grid1_Enter(object sender, EventArgs e)
        {
            focusToGrid = true;
        }

        /// <summary>
        /// Writes 1-based line numbers into the row headers. It runs after rows are added, removed
        /// or sorted, so the numbers follow the current display order. Each row is set in its own
        /// try block, so one failure does not stop the rest.
        /// </summary>
        void SetRowNo()
        {
            try
            {
                int index = 0;
                while (index < grid1.Rows.Count)
                {
                    try
                    {
                        grid1.Rows[index].HeaderCell.Value = ((index + 1).ToString());
                    }
                    catch
                    {
                    }
                    index++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends one grid row for each row of ExcelToFactorDT and resolves its columns by name.
        /// It then walks the new cells so that grid1_CellValidated processes them as if they had
        /// been typed. Depos are matched by exact name against a single depo query for the period,
        /// while products are looked up by code with one query per row. An exception ends the
        /// import with a message; rows already added stay, and the progress bar stays visible.
        /// </summary>
        void SetFactorFromExcel()
        {
            try
            {
                MainAction act = new MainAction();
                // With an empty import table nothing is added, and only the progress bar is
                // hidden.
                if (ExcelToFactorDT.Rows.Count > 0)
                {
                    DataTable dtDepo = new DataTable();
                    dtDepo = act.PublicSelectThread("select * from depo where fpCode = " + PublicVars.fpCode, PublicVars.publicConString);

                    progressBar1.Maximum = ExcelToFactorDT.Rows.Count;
                    progressBar1.Visible = true;

                    for (int i = 0; i < ExcelToFactorDT.Rows.Count; i++)
                    {
                        progressBar1.Value = i;
                        // Rows.Add returns the new row's index, which is used for every cell
                        // written in this pass.
                        int row = grid1.Rows.Add();
                        for (int j = 0; j < ExcelToFactorDT.Columns.Count; j++)
                        {
                            if (ExcelToFactorDT.Columns[j].ColumnName == "code")
                            {
                                DataTable dtProduct = new DataTable();
                                decimal excelCode;
                                // The code is parsed with invariant culture and written back the
                                // same way before it goes into the SQL text. Text that fails to
                                // parse leaves dtProduct empty, which is reported as not found and
                                // leaves the row without a product.
                                if (decimal.TryParse(ExcelToFactorDT.Rows[i][j].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out excelCode))
                                {
                                    dtProduct = act.PublicSelectThread("select pk,code,name,serialNo from products where code =" + excelCode.ToString(CultureInfo.InvariantCulture) + " and fpCode =" + PublicVars.fpCode, PublicVars.publicConString);
                                }
                                if (dtProduct.Rows.Count == 0)
                                {
                                    MessageBox.Show("کالا با کد " + ExcelToFactorDT.Rows[i][j].ToString() + " یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                }
                                else
                                {
                                    this.grid1["product", row].Tag = ExcelToFactorDT.Rows[i][j].ToString();
                                    this.grid1["product", row].Value = ExcelToFactorDT.Rows[i][j].ToString() + "-" + dtProduct.Rows[0]["name"].ToString();
                                    this.grid1["kalaPK", row].Value = dtProduct.Rows[0]["pk"].ToString();
                                    this.grid1["serial", row].Value = dtProduct.Rows[0]["serialNo"].ToString();
                                }
                            }
                            // A depo name with no exact match leaves pk and code at 0. The cell
                            // then shows "0-", and depoSourcePK holds 0, which SetShenavarElements
                            // skips.
                            if (ExcelToFactorDT.Columns[j].ColumnName == "depoSource")
                            {
                                Int64 dpk = 0;
                                Int64 dcode = 0;
                                string dname = string.Empty;
                                for (int k = 0; k < dtDepo.Rows.Count; k++)
                                {
                                    if (ExcelToFactorDT.Rows[i][j].ToString() == dtDepo.Rows[k]["name"].ToString())
                                    {
                                        dpk = Convert.ToInt64(dtDepo.Rows[k]["pk"]);
                                        dcode = Convert.ToInt64(dtDepo.Rows[k]["code"]);
                                        dname = Convert.ToString(dtDepo.Rows[k]["name"]);
                                        break;
                                    }
                                }
                                this.grid1["depoSourcePK", row].Value = dpk;
                                this.grid1["depoSource", row].Tag = dcode;
                                this.grid1["depoSource", row].Value = dcode + "-" + dname;
                            }
                            if (ExcelToFactorDT.Columns[j].ColumnName == "depoDestination")
                            {
                                Int64 dpk = 0;
                                Int64 dcode = 0;
                                string dname = string.Empty;
                                for (int k = 0; k < dtDepo.Rows.Count; k++)
                                {
                                    if (ExcelToFactorDT.Rows[i][j].ToString() == dtDepo.Rows[k]["name"].ToString())
                                    {
                                        dpk = Convert.ToInt64(dtDepo.Rows[k]["pk"]);
                                        dcode = Convert.ToInt64(dtDepo.Rows[k]["code"]);
                                        dname = Convert.ToString(dtDepo.Rows[k]["name"]);
                                        break;
                                    }
                                }
                                this.grid1["depoDestinationPK", row].Value = dpk;
                                this.grid1["depoDestination", row].Tag = dcode;
                                this.grid1["depoDestination", row].Value = dcode + "-" + dname;
                            }
                            // The quantity is written inside a loop over dtDepo that breaks on its
                            // first pass. So it is copied once, and only when the period has at
                            // least one depo row. Tag keeps the raw text and Value holds the
                            // Class1.money form.
                            if (ExcelToFactorDT.Columns[j].ColumnName == "quantity")
                            {
                                for (int k = 0; k < dtDepo.Rows.Count; k++)
                                {
                                    if (ExcelToFactorDT.Columns[j].ColumnName == "quantity")
                                    {
                                        this.grid1["quantity", row].Tag = ExcelToFactorDT.Rows[i][j].ToString();
                                        this.grid1["quantity", row].Value = Class1.money(ExcelToFactorDT.Rows[i][j].ToString());
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // The code treats the last grid row as the new-row placeholder, so Count - 2
                    // is the last imported row. That row is removed when its kalaPK is null, empty
                    // or "0". Example: after 5 imported rows the grid holds 6, and index 4 is the
                    // one tested.
                    bool visibleColClear = true;
                    if (this.grid1["kalaPK", grid1.Rows.Count - 2].Value != null)
                    {
                        if (this.grid1["kalaPK", grid1.Rows.Count - 2].Value.ToString() != string.Empty)
                        {
                            if (this.grid1["kalaPK", grid1.Rows.Count - 2].Value.ToString() != "0")
                            {
                                visibleColClear = false;
                            }
                        }
                    }
                    if (visibleColClear)
                    {
                        this.grid1.Rows.RemoveAt(grid1.Rows.Count - 2);
                    }

                    progressBar1.Maximum = grid1.Rows.Count;
                    // Each visible cell of every imported row is made current in turn. Each move
                    // ends validation of the cell being left, so grid1_CellValidated formats
                    // quantities and resolves lookups. A lookup that fails here can open a search
                    // dialog in the middle of the import.
                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    {
                        progressBar1.Value = i;
                        for (int j = 0; j < grid1.Columns.Count; j++)
                        {
                            if (grid1.Columns[j].Visible)
                            {
                                grid1.CurrentCell = grid1[j, i];
                            }
                        }
                    }
                }
                progressBar1.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Moves the row that holds the first selected cell up by one, by removing the row above it
        /// and reinserting that row below. Example: with index 3 selected, row 2 is removed, the
        /// selected row slides to 2, and the removed row goes back in at 3; index 2 is then
        /// selected. At index 0 nothing happens. Any error, such as no selected cell, is swallowed.
        /// </summary>
        void moveUp()
        {
            try
            {
                if (grid1.RowCount > 0)
                {
                    int dcount = this.grid1.Rows.Count;
                    int index = this.grid1.SelectedCells[0].OwningRow.Index;

                    if (index == 0) return;

                    DataGridViewRowCollection rows = this.grid1.Rows;
                    DataGridViewRow row = rows[index - 1];
                    rows.Remove(row);
                    row.Frozen = false;
                    rows.Insert(index, row);

                    this.grid1.ClearSelection();
                    this.grid1.Rows[index - 1].Selected = true;

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of moveUp. The row below is removed and reinserted at the selected index, so the
        /// selected row ends at index + 1. The method stops at Count - 2, the last row before the
        /// new-row placeholder, so no row is moved below the placeholder.
        /// </summary>
        void moveDown()
        {
            try
            {
                if (grid1.RowCount > 0)
                {
                    int dcount = this.grid1.Rows.Count;
                    int index = this.grid1.SelectedCells[0].OwningRow.Index;

                    if (index == (dcount - 2)) return;

                    DataGridViewRowCollection rows = this.grid1.Rows;
                    DataGridViewRow row = rows[index + 1];
                    rows.Remove(row);
                    row.Frozen = false;
                    rows.Insert(index, row);

                    this.grid1.ClearSelection();
                    this.grid1.Rows[index + 1].Selected = true;

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends the period and user names to the title. Without a lock, toolStripButton11 and
        /// toolStripButton30 are shown. With a lock, they are hidden only when
        /// Class1.DetermineLockLevel(2) returns false; otherwise their designer visibility stands.
        /// Column choices are then applied and a new document is started.
        /// </summary>
        private void AnbarToAnbar_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;

            if (!PublicVars.hasLock)
            {
                toolStripButton11.Visible = true;
                toolStripButton30.Visible = true;
            }
            else
            {
                if (!Class1.DetermineLockLevel(2))
                {
                    toolStripButton11.Visible = false;
                    toolStripButton30.Visible = false;
                }
            }
            SetVisibleCols();

            // PerformClick runs the same reset as the Insert key, so the form opens on the next
            // number with an empty grid.
            toolStripButton1.PerformClick();
            nTextBox1.Focus();
            nTextBox1.Select();
        }

        /// <summary>
        /// Enter loads whatever number is typed. An existing number switches to edit, and an unused
        /// number gives an empty new document. Focus then moves on to the date.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                GetInfo();
                calendar2.Focus();
            }
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox1.Focus();
            }
        }

        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            // Focus on the number box returns Enter and the arrow keys to normal handling.
            focusToGrid = false;
            nTextBox1.Select();
            nTextBox1.Focus();
            nTextBox1.BackColor = Color.Yellow;
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
        }

        /// <summary>
        /// Starts a new document. The shared shenavar rows and the deleted keys are emptied first,
        /// so nothing from the previous document is saved with this one. buttonX2 then fills in the
        /// next number and clears the grid.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            shenavarTbl.Rows.Clear();
            deletedRowsPK.Clear();
            textBox1.Text = string.Empty;
            toolStripButton2.Enabled = true;
            toolStripButton3.Enabled = true;
            status = "new";
            buttonX2.PerformClick();
        }

        /// <summary>
        /// Saves the document in this order: refresh shenavarTbl from the grid's depos, require a
        /// date inside the fiscal period, require at least one row, and check every line for depos,
        /// product and quantity. It then inserts (new) or rewrites (edit) the rows and reloads them
        /// through GetInfo. Any exception is shown as a message, and earlier database writes are
        /// not undone.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                SetShenavarElements();
                // An empty date stops the save and puts focus back on the date field.
                if (calendar2.GetDate() == string.Empty)
                {
                    MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    calendar2.Focus();
                    calendar2.Select();
                }
                else
                {
                    // Class1.IsDateInFPRange decides whether the date belongs to the period. When
                    // it does not, the method ends without showing any message.
                    if (Class1.IsDateInFPRange(calendar2.GetDate(), PublicVars.fpCode))
                    {
                        DataTable dt1 = new DataTable();
                        // If the typed number has no saved rows, the box is reset to the value
                        // from Class1.maxNumber before the checks below.
                        dt1 = MainAction.PublicSelect("select sanadNo from anbarToAnbar where fpCode = " + PublicVars.fpCode + " and sanadNo = " + nTextBox1.SimpleText);
                        if (dt1.Rows.Count < 1)
                        {
                            nTextBox1.Text = Class1.maxNumber("sanadNo", "anbarToAnbar", PublicVars.fpCode).ToString();
                        }
                        if (grid1.Rows.Count < 1)
                        {
                            MessageBox.Show("کاربر گرامی ، هیچ انتقال بین انباری صورت نگرفته ", "توجه ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            grid1.Focus();
                        }
                        else
                        {
                            // Count - 1 leaves out the new-row placeholder. The checks read the
                            // Tags, which hold the resolved codes and the raw quantity, so a cell
                            // whose text was typed but never resolved fails here. The first
                            // failure names its 1-based line, returns focus to the grid and stops
                            // the save.
                            for (int i = 0; i < grid1.Rows.Count - 1; i++)
                            {
                                if (this.grid1["depoSource", i].Tag == null)
                                {
                                    MessageBox.Show("انبار مبدا در خط " + (i + 1).ToString() + " وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    grid1.Focus();
                                    return;
                                }
                                if (this.grid1["depoDestination", i].Tag == null)
                                {
                                    MessageBox.Show("انبار مقصد در خط " + (i + 1).ToString() + " وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    grid1.Focus();
                                    return;
                                }
                                if (this.grid1["product", i].Tag == null)
                                {
                                    MessageBox.Show("کالا در خط " + (i + 1).ToString() + " وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    grid1.Focus();
                                    return;
                                }
                                if (this.grid1["quantity", i].Tag == null)
                                {
                                    MessageBox.Show("تعداد در خط " + (i + 1).ToString() + " وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    grid1.Focus();
                                    return;
                                }
                            }
                            string sanadno = string.Empty;

                            // The new-document path needs anbartoanbarnew access and inserts every
                            // line.
                            if (status == "new")
                            {
                                if (Class1.HasAccessIUD("anbartoanbarnew"))
                                {

                                    // The number is fetched again here and written back to
                                    // nTextBox1. The saved number is therefore whatever
                                    // Class1.maxNumber returns at save time, which can differ from
                                    // the number shown when the document was started.
                                    sanadno = Class1.maxNumber("sanadNo", "anbarToAnbar", PublicVars.fpCode).ToString();
                                    nTextBox1.Text = sanadno;

                                    DataTable dtmaxDate = new DataTable();
                                    // Gives this save a time one minute after the latest one
                                    // already stored on the same date, or "00:00:01" when that
                                    // date has none. Example: a latest time of 10:05:30 gives
                                    // "10:06:30". Hours, minutes and seconds are each padded to
                                    // two digits. The result is kept in calendar2.Tag and joined
                                    // to the date for every line.
                                    dtmaxDate = MainAction.PublicSelect("select max(date) as maxDate from anbartoanbar where date >= '" + calendar2.GetDate() + " 00:00:00' and date <='" + calendar2.GetDate() + " 23:59:59' and fpCode = " + PublicVars.fpCode);
                                    if (dtmaxDate.Rows[0]["maxDate"] == System.DBNull.Value)
                                    {
                                        calendar2.Tag = "00:00:01";
                                    }
                                    else
                                    {
                                        if (dtmaxDate.Rows[0]["maxDate"].ToString() == string.Empty)
                                        {
                                            calendar2.Tag = "00:00:01";
                                        }
                                        else
                                        {
                                            DateTime mdate = Convert.ToDateTime(Public.Class1.ConvertShamsiDateToMiladiDateHMS(dtmaxDate.Rows[0]["maxDate"].ToString())).AddMinutes(1);
                                            string hour = mdate.Hour.ToString();
                                            string minute = mdate.Minute.ToString();
                                            string second = mdate.Second.ToString();
                                            if (hour.Length == 1)
                                            {
                                                hour = "0" + hour;
                                            }
                                            if (minute.Length == 1)
                                            {
                                                minute = "0" + minute;
                                            }
                                            if (second.Length == 1)
                                            {
                                                second = "0" + second;
                                            }
                                            calendar2.Tag = hour + ":" + minute + ":" + second;
                                        }
                                    }
                                    // Each line is inserted as its own anbarToAnbar row under the
                                    // same sanadNo. Setting radif to the line index + 1 gives the
                                    // order in which GetInfo reads the lines back.
                                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                    {
                                        // Computes the line's cost. BTS.BTSCalc receives a one-row
                                        // table holding the product and the source depo, with a
                                        // range that ends at the document date. The averagePrice
                                        // of its last result row times the quantity Tag gives
                                        // totalPrice; for example, averagePrice 2500 and quantity
                                        // 4 give 10000. With no result rows or a failed
                                        // conversion, totalPrice falls back to 0, and uniqPrice is
                                        // 0 when there are no rows.
                                        DataTable dt2Input = new DataTable();
                                        dt2Input.Columns.Add("productPK", typeof(long));
                                        dt2Input.Columns.Add("depoPK", typeof(long));
                                        dt2Input.Columns.Add("btsType", typeof(string));

                                        DataRow dr1 = dt2Input.NewRow();
                                        dr1["productPK"] = Convert.ToInt64(this.grid1["kalapk", i].Value);
                                        dr1["depoPK"] = Convert.ToInt64(this.grid1["depoSourcepk", i].Value);
                                        dr1["btsType"] = string.Empty;

                                        dt2Input.Rows.Add(dr1);
                                        BTS s = new BTS();

                                        DataTable dt2 = s.BTSCalc(dt2Input, "1300/01/01", calendar2.GetDate(), PublicVars.fpCode, "");

                                        double ftotalPrice = 0;
                                        try
                                        {
                                            ftotalPrice = Convert.ToDouble(dt2.Rows[dt2.Rows.Count - 1]["averagePrice"]) * Convert.ToDouble(this.grid1["quantity", i].Tag);
                                        }
                                        catch
                                        {
                                            ftotalPrice = 0;
                                        }

                                        // MainDB.AnbarToAnbar is filled through static members.
                                        // Reset clears the values left from the previous line
                                        // before new ones are set and Insert is called. Insert's
                                        // return value, kept in maxPK, is later passed to
                                        // SodooreAsnad.AnbarToAnbar.
                                        MainDB.AnbarToAnbar.Reset();
                                        MainDB.AnbarToAnbar.AnbarToAnbar_date = calendar2.GetDate() + " " + this.calendar2.Tag;
                                        MainDB.AnbarToAnbar.AnbarToAnbar_depoDestination = Convert.ToInt64(this.grid1["depoDestinationpk", i].Value);
                                        MainDB.AnbarToAnbar.AnbarToAnbar_depoSource = Convert.ToInt64(this.grid1["depoSourcepk", i].Value);
                                        MainDB.AnbarToAnbar.AnbarToAnbar_fpCode = PublicVars.fpCode;
                                        MainDB.AnbarToAnbar.AnbarToAnbar_productPK = Convert.ToInt64(this.grid1["kalapk", i].Value);
                                        MainDB.AnbarToAnbar.AnbarToAnbar_quantity = Convert.ToDouble(this.grid1["quantity", i].Tag);
                                        MainDB.AnbarToAnbar.AnbarToAnbar_sanadNo = Convert.ToInt64(sanadno);
                                        MainDB.AnbarToAnbar.AnbarToAnbar_time = calendar2.Tag.ToString();
                                        // A null line description is replaced with an empty string
                                        // in the grid itself before it is stored.
                                        if (this.grid1["description", i].Value == null)
                                        {
                                            this.grid1["description", i].Value = "";
                                        }
                                        MainDB.AnbarToAnbar.AnbarToAnbar_rowDescription = this.grid1["description", i].Value.ToString();
                                        MainDB.AnbarToAnbar.AnbarToAnbar_totalDescription = textBox1.Text.Trim();
                                        // Every line stores the same serialized shenavarTbl, which
                                        // is why GetInfo can read it back from the first row
                                        // alone.
                                        MainDB.AnbarToAnbar.AnbarToAnbar_shenavar = Class1.MakeShenavarToString(shenavarTbl);
                                        if (dt2.Rows.Count == 0)
                                        {
                                            MainDB.AnbarToAnbar.AnbarToAnbar_uniqPrice = 0;
                                        }
                                        else
                                        {
                                            MainDB.AnbarToAnbar.AnbarToAnbar_uniqPrice = Convert.ToDouble(dt2.Rows[dt2.Rows.Count - 1]["averagePrice"]);
                                        }
                                        MainDB.AnbarToAnbar.AnbarToAnbar_totalPrice = ftotalPrice;
                                        MainDB.AnbarToAnbar.AnbarToAnbar_radif = i + 1;
                                        long maxPK = MainDB.AnbarToAnbar.Insert(PublicVars.publicConString);

                                        // One UsersHistory entry is written for each inserted
                                        // line, and each entry names the document number.
                                        UsersHistory.Reset();
                                        UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                        UsersHistory.UsersHistory_description = "ایجاد انتقال بین انبارهای شماره " + sanadno;
                                        UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                        UsersHistory.UsersHistory_userName = PublicVars.userName;
                                        UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                        UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                        UsersHistory.UsersHistory_source = "anbartoanbarnew";
                                        UsersHistory.Insert(PublicVars.publicConString);

                                        // SodooreAsnad.AnbarToAnbar is called for each line with
                                        // the key returned by its insert.
                                        SodooreAsnad.AnbarToAnbar(maxPK.ToString(), shenavarTbl, PublicVars.fpCode);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }

                            // The edit path needs anbartoanbarEdit access and rewrites the
                            // document in place. First, the SodooreAsnad entries of every row
                            // already saved under this number are removed (both calls pass 42),
                            // and the keys in deletedRowsPK are deleted. Then each grid line is
                            // inserted or updated and its radif renumbered. Finally,
                            // SodooreAsnad.AnbarToAnbar runs again for every row now saved.
                            if (status == "edit")
                            {
                                if (Class1.HasAccessIUD("anbartoanbarEdit"))
                                {

                                    DataTable dts = new DataTable();
                                    dts = MainAction.PublicSelect("select* from anbartoanbar where sanadNo = " + nTextBox1.SimpleText + " and fpCode = " + PublicVars.fpCode);
                                    if (dts.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        for (int i = 0; i < dts.Rows.Count; i++)
                                        {
                                            SodooreAsnad.DeleteShenavar(Convert.ToInt64(dts.Rows[i]["pk"]), 42, PublicVars.fpCode);
                                            SodooreAsnad.Delete(Convert.ToInt64(dts.Rows[i]["pk"]), 42, PublicVars.fpCode);
                                        }
                                    }

                                    // Lines removed from the grid since the load are deleted here;
                                    // the list is then emptied so a second save does not repeat
                                    // these deletes.
                                    if (deletedRowsPK.Count > 0)
                                    {
                                        for (int i = 0; i < deletedRowsPK.Count; i++)
                                        {
                                            MainAction.PublicIUD("delete from anbarToanbar where pk = " + deletedRowsPK[i] + " and fpcode = " + PublicVars.fpCode);
                                        }
                                        deletedRowsPK.Clear();
                                    }

                                    for (int i = 0; i < grid1.Rows.Count - 1; i++)
                                    {
                                        // A line with no pk was added during this edit. It is
                                        // inserted like a new line, using the document's existing
                                        // number and the time in calendar2.Tag. The key that comes
                                        // back is written into the pk cell so that the radif
                                        // update below can find the row.
                                        if (this.grid1["pk", i].Value == null)
                                        {
                                            DataTable dt2Input = new DataTable();
                                            dt2Input.Columns.Add("productPK", typeof(long));
                                            dt2Input.Columns.Add("depoPK", typeof(long));
                                            dt2Input.Columns.Add("btsType", typeof(string));

                                            DataRow dr1 = dt2Input.NewRow();
                                            dr1["productPK"] = Convert.ToInt64(this.grid1["kalapk", i].Value);
                                            dr1["depoPK"] = Convert.ToInt64(this.grid1["depoSourcepk", i].Value);
                                            dr1["btsType"] = string.Empty;

                                            dt2Input.Rows.Add(dr1);
                                            BTS s = new BTS();

                                            DataTable dt2 = s.BTSCalc(dt2Input, "1300/01/01", calendar2.GetDate(), PublicVars.fpCode, "");

                                            double ftotalPrice = 0;
                                            try
                                            {
                                                ftotalPrice = Convert.ToDouble(dt2.Rows[dt2.Rows.Count - 1]["averagePrice"]) * Convert.ToDouble(this.grid1["quantity", i].Tag);
                                            }
                                            catch
                                            {
                                                ftotalPrice = 0;
                                            }

                                            MainDB.AnbarToAnbar.Reset();
                                            MainDB.AnbarToAnbar.AnbarToAnbar_date = calendar2.GetDate() + " " + this.calendar2.Tag.ToString();
                                            MainDB.AnbarToAnbar.AnbarToAnbar_depoDestination = Convert.ToInt64(this.grid1["depoDestinationpk", i].Value);
                                            MainDB.AnbarToAnbar.AnbarToAnbar_depoSource = Convert.ToInt64(this.grid1["depoSourcepk", i].Value);
                                            MainDB.AnbarToAnbar.AnbarToAnbar_fpCode = PublicVars.fpCode;
                                            MainDB.AnbarToAnbar.AnbarToAnbar_productPK = Convert.ToInt64(this.grid1["kalapk", i].Value);
                                            MainDB.AnbarToAnbar.AnbarToAnbar_quantity = Convert.ToDouble(this.grid1["quantity", i].Tag);
                                            MainDB.AnbarToAnbar.AnbarToAnbar_sanadNo = Convert.ToInt64(nTextBox1.SimpleText);
                                            MainDB.AnbarToAnbar.AnbarToAnbar_time = calendar2.Tag.ToString();
                                            if (this.grid1["description", i].Value == null)
                                            {
                                                this.grid1["description", i].Value = "";
                                            }
                                            MainDB.AnbarToAnbar.AnbarToAnbar_rowDescription = this.grid1["description", i].Value.ToString();
                                            MainDB.AnbarToAnbar.AnbarToAnbar_totalDescription = textBox1.Text.Trim();
                                            MainDB.AnbarToAnbar.AnbarToAnbar_shenavar = Class1.MakeShenavarToString(shenavarTbl);
                                            if (dt2.Rows.Count == 0)
                                            {
                                                MainDB.AnbarToAnbar.AnbarToAnbar_uniqPrice = 0;
                                            }
                                            else
                                            {
                                                MainDB.AnbarToAnbar.AnbarToAnbar_uniqPrice = Convert.ToDouble(dt2.Rows[dt2.Rows.Count - 1]["averagePrice"]);
                                            }
                                            MainDB.AnbarToAnbar.AnbarToAnbar_totalPrice = ftotalPrice;
                                            MainDB.AnbarToAnbar.AnbarToAnbar_radif = i + 1;
                                            long maxPK = MainDB.AnbarToAnbar.Insert(PublicVars.publicConString);

                                            this.grid1["pk", i].Value = maxPK;

                                            UsersHistory.Reset();
                                            UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                                            UsersHistory.UsersHistory_description = "ویرایش انتقال بین انبارهای شماره " + nTextBox1.SimpleText;
                                            UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                                            UsersHistory.UsersHistory_userName = PublicVars.userName;
                                            UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                                            UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                                            UsersHistory.UsersHistory_source = "anbartoanbar";
                                            UsersHistory.Insert(PublicVars.publicConString);

                                        }
                                        else
                                        {
                                            // An already saved line is updated rather than
                                            // inserted. Its price is recomputed the same way, and
                                            // single quotes in the text fields are doubled inside
                                            // the SQL literals.
                                            DataTable dt2Input = new DataTable();
                                            dt2Input.Columns.Add("productPK", typeof(long));
                                            dt2Input.Columns.Add("depoPK", typeof(long));
                                            dt2Input.Columns.Add("btsType", typeof(string));

                                            DataRow dr1 = dt2Input.NewRow();
                                            dr1["productPK"] = Convert.ToInt64(this.grid1["kalapk", i].Value);
                                            dr1["depoPK"] = Convert.ToInt64(this.grid1["depoSourcepk", i].Value);
                                            dr1["btsType"] = string.Empty;

                                            dt2Input.Rows.Add(dr1);
                                            BTS s = new BTS();

                                            DataTable dt2 = s.BTSCalc(dt2Input, "1300/01/01", calendar2.GetDate(), PublicVars.fpCode, "");

                                            double ftotalPrice = 0;
                                            try
                                            {
                                                ftotalPrice = Convert.ToDouble(dt2.Rows[dt2.Rows.Count - 1]["averagePrice"]) * Convert.ToDouble(this.grid1["quantity", i].Tag);
                                            }
                                            catch
                                            {
                                                ftotalPrice = 0;
                                            }
                                            if (this.grid1["description", i].Value == null)
                                            {
                                                this.grid1["description", i].Value = "";
                                            }
                                            double uniqPrice = 0;
                                            if (dt2.Rows.Count != 0)
                                            {
                                                uniqPrice = Convert.ToDouble(dt2.Rows[dt2.Rows.Count - 1]["averagePrice"]);
                                            }
                                            MainAction.PublicIUD("update anbartoanbar set depoDestination = " + Convert.ToInt64(this.grid1["depoDestinationpk", i].Value) + ",depoSource = " + Convert.ToInt64(this.grid1["depoSourcepk", i].Value) + ",productPK = " + Convert.ToInt64(this.grid1["kalapk", i].Value) + ",rowDescription = '" + this.grid1["description", i].Value.ToString().Replace("'", "''") + "',uniqPrice = " + uniqPrice + ",totalDescription = '" + (textBox1.Text.Trim().Replace("'", "''")) + "',totalPrice = " + ftotalPrice + ",shenavar = '" + Class1.MakeShenavarToString(shenavarTbl) + "',quantity = " + Convert.ToDouble(this.grid1["quantity", i].Tag) + " where fpCode = " + PublicVars.fpCode + " and pk = " + this.grid1["pk", i].Value);
                                            // The date is written through a separate parameterized
                                            // Execute, combining the document date with the time
                                            // in calendar2.Tag. GetInfo filled that Tag, so an
                                            // edit keeps the original time.
                                            MainAction.Execute("update anbartoanbar set date = @date where fpCode = @fp and pk = @pk", PublicVars.publicConString, "@date", calendar2.GetDate() + " " + this.calendar2.Tag.ToString(), "@fp", PublicVars.fpCode, "@pk", Convert.ToInt64(this.grid1["pk", i].Value));
                                        }
                                        // radif is rewritten for every line, inserted or updated,
                                        // so the saved order follows the grid order, including
                                        // moves made with moveUp and moveDown.
                                        MainAction.PublicIUD("update anbartoanbar set radif = " + (i + 1) + " where fpCode = " + PublicVars.fpCode + " and pk = " + this.grid1["pk", i].Value);
                                    }
                                    // The rows are read again after all changes, so the
                                    // SodooreAsnad calls cover inserted lines and leave out
                                    // deleted ones.
                                    dts = MainAction.PublicSelect("select * from anbartoanbar where sanadNo = " + nTextBox1.SimpleText + " and fpCode = " + PublicVars.fpCode);
                                    if (dts.Rows.Count < 1)
                                    {
                                    }
                                    else
                                    {
                                        for (int i = 0; i < dts.Rows.Count; i++)
                                        {
                                            SodooreAsnad.AnbarToAnbar(dts.Rows[i]["pk"].ToString(), shenavarTbl, PublicVars.fpCode);
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            // The number shown is sanadno for a new document and the box's text
                            // for an edit.
                            if (status == "new")
                            {
                                MessageBox.Show("سند انتقال بین انبارها با شماره " + sanadno + " ثبت شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            if (status == "edit")
                            {
                                MessageBox.Show("سند انتقال بین انبارها با شماره " + nTextBox1.SimpleText + " ثبت شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // Reloading makes the grid match what was stored, gives new lines
                            // their pk, and leaves status as "edit".
                            GetInfo();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Loads the document whose number is in nTextBox1. If rows exist it switches to edit; if
        /// there are none it clears the grid, the keys, the shenavar rows and the description, and
        /// switches to new. Save and delete are then enabled, but are disabled again when
        /// PrevDateUsers has rows for the period and Class1.UsrtCanModifyPreviousDate refuses the
        /// document date for this user.
        /// </summary>
        void GetInfo()
        {
            try
            {
                DataTable dtDepo = new DataTable();
                // A single depo query serves the whole load; each line's depo pks are matched
                // against it.
                dtDepo = MainAction.PublicSelect("select * from depo where fpCode = " + PublicVars.fpCode);

                if (nTextBox1.Text != string.Empty)
                {
                    DataTable dt1 = new DataTable();
                    dt1 = MainAction.PublicSelect("select anbarToanbar.totalDescription,anbarToanbar.rowDescription,anbarToanbar.depoSource,anbarToanbar.depoDestination,anbarToanbar.date,anbarToanbar.shenavar,anbarToanbar.pk,anbarToanbar.quantity,anbarToanbar.productPK,products.code,products.name,products.serialNo from anbarToanbar inner join products on anbarToanbar.productPK = products.pk where anbarToanbar.fpCode = " + PublicVars.fpCode + " and anbarToanbar.sanadNo = " + nTextBox1.SimpleText + " order by radif");
                    // An unused number leaves calendar2 as it was; only the lines, keys, shenavar
                    // rows and description are reset.
                    if (dt1.Rows.Count < 1)
                    {
                        shenavarTbl.Rows.Clear();
                        deletedRowsPK.Clear();
                        this.grid1.Rows.Clear();
                        status = "new";
                        textBox1.Text = string.Empty;
                    }
                    else
                    {
                        shenavarTbl.Rows.Clear();
                        // shenavar is read from the first row only, because every line of a
                        // document is saved with the same value. An empty value or "0" leaves the
                        // table empty.
                        if (dt1.Rows[0]["shenavar"].ToString() != string.Empty)
                        {
                            if (dt1.Rows[0]["shenavar"].ToString() != "0")
                            {
                                shenavarTbl = Class1.MakeStringToShenavar(dt1.Rows[0]["shenavar"].ToString());
                            }
                        }

                        deletedRowsPK.Clear();
                        textBox1.Text = dt1.Rows[0]["totalDescription"].ToString();
                        // The stored date text is split in two: the first ten characters go to
                        // calendar2, and the rest, trimmed, goes to calendar2.Tag as the time.
                        this.calendar2.SetDate(dt1.Rows[0]["date"].ToString().Substring(0, 10));
                        this.calendar2.Tag = dt1.Rows[0]["date"].ToString().Substring(10, dt1.Rows[0]["date"].ToString().Length - 10).Trim();
                        this.grid1.Rows.Clear();
                        status = "edit";
                        // All rows are added in one call before their cells are filled. Then pk,
                        // depos, product, serial and quantity are copied in radif order.
                        this.grid1.Rows.Add(dt1.Rows.Count);
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            this.grid1["pk", i].Value = dt1.Rows[i]["pk"];
                            for (int j = 0; j < dtDepo.Rows.Count; j++)
                            {
                                if (dtDepo.Rows[j]["pk"].ToString() == dt1.Rows[i]["depoSource"].ToString())
                                {
                                    this.grid1["depoSource", i].Tag = dtDepo.Rows[j]["code"].ToString();
                                    this.grid1["depoSource", i].Value = dtDepo.Rows[j]["code"].ToString() + " " + dtDepo.Rows[j]["name"].ToString();
                                    break;
                                }
                            }
                            this.grid1["depoSourcepk", i].Value = dt1.Rows[i]["depoSource"].ToString();
                            this.grid1["description", i].Value = dt1.Rows[i]["rowDescription"].ToString();
                            // Unlike the source loop, this one has no break, so the last depo row
                            // with a matching pk is the one used.
                            for (int j = 0; j < dtDepo.Rows.Count; j++)
                            {
                                if (dtDepo.Rows[j]["pk"].ToString() == dt1.Rows[i]["depoDestination"].ToString())
                                {
                                    this.grid1["depoDestination", i].Tag = dtDepo.Rows[j]["code"].ToString();
                                    this.grid1["depoDestination", i].Value = dtDepo.Rows[j]["code"].ToString() + " " + dtDepo.Rows[j]["name"].ToString();
                                }
                            }
                            this.grid1["depoDestinationpk", i].Value = dt1.Rows[i]["depoDestination"].ToString();
                            this.grid1["product", i].Tag = dt1.Rows[i]["code"].ToString();
                            this.grid1["product", i].Value = dt1.Rows[i]["code"].ToString() + " " + dt1.Rows[i]["name"].ToString();
                            this.grid1["kalaPK", i].Value = dt1.Rows[i]["productpk"].ToString();
                            this.grid1["serial", i].Value = dt1.Rows[i]["serialNo"].ToString();
                            // Tag receives the stored quantity as text and Value receives its
                            // Class1.money form, matching what grid1_CellValidated produces.
                            this.grid1["quantity", i].Tag = dt1.Rows[i]["quantity"].ToString();
                            this.grid1["quantity", i].Value = Class1.money(dt1.Rows[i]["quantity"].ToString());
                        }
                    }
                }
                // Errors in the date-permission check are swallowed, so the loaded lines stay on
                // screen.
                try
                {
                    toolStripButton2.Enabled = true;
                    toolStripButton3.Enabled = true;
                    if (calendar2.GetDate() != string.Empty)
                    {
                        // Prev Acceses Date
                        DataTable dtprDate = new DataTable();
                        dtprDate = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);
                        // When PrevDateUsers has no rows for the period, no date restriction
                        // applies.
                        if (dtprDate.Rows.Count == 0)
                        {
                            toolStripButton2.Enabled = true;
                            toolStripButton3.Enabled = true;
                        }
                        else
                        {
                            if (Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), PublicVars.userPK) == false)
                            {
                                toolStripButton2.Enabled = false;
                                toolStripButton3.Enabled = false;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills in the next number from Class1.maxNumber and clears the grid. It does not reset
        /// status, shenavarTbl or the deleted keys; toolStripButton1_Click resets those before
        /// calling it.
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            nTextBox1.Text = Class1.maxNumber("sanadNo", "anbarToanbar", PublicVars.fpCode).ToString();
            this.grid1.Rows.Clear();
            nTextBox1.Focus();
        }

        /// <summary>
        /// Form-wide shortcuts. Every key goes first to MainForm.MainForm.CallHotWideKey. Then
        /// Escape asks before closing, Ctrl+D deletes the document, Insert starts a new one, F2
        /// saves and Ctrl+E exports. F5 opens the document list unless the grid holds the keyboard,
        /// in which case grid1_KeyDown uses F5 for searches.
        /// </summary>
        private void AnbarToAnbar_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید خارج شوید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.Close();
                }
            }
            if (e.KeyCode == Keys.D & e.Control)
            {
                toolStripButton3.PerformClick();
            }
            if (e.KeyCode == Keys.Insert)
            {
                toolStripButton1.PerformClick();
            }
            if (e.KeyCode == Keys.F2)
            {
                toolStripButton2.PerformClick();
            }
            if (e.Control && e.KeyCode == Keys.P)
            {
                toolStripButton14.PerformClick();
            }
            if (e.Control && e.KeyCode == Keys.E)
            {
                toolStripButton7.PerformClick();
            }
            if (e.KeyCode == Keys.F5)
            {
                if (!focusToGrid)
                {
                    buttonX1.PerformClick();
                }
            }
        }

        /// <summary>
        /// F5 opens the search dialog for the current column and sets wichFocus, so Activated
        /// writes the choice into this row. For depoDestination, the row's kalaPK is passed as the
        /// second argument, with a null converted to 0; depoSource passes 0.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                {
                    wichFocus = "product";
                    List<int> ls = new List<int>();
                    ls.Add(1);
                    ProductSearch1 pro1 = new ProductSearch1("AnbarToAnbar", ls);
                    pro1.ShowDialog();
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "deposource")
                {
                    wichFocus = "deposource";
                    DepoSearch1 d = new DepoSearch1("AnbarToAnbar", 0);
                    d.ShowDialog();
                }
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "depodestination")
                {
                    wichFocus = "depodestination";
                    DepoSearch1 d = new DepoSearch1("AnbarToAnbar", Convert.ToInt64(this.grid1["kalapk", grid1.CurrentCell.RowIndex].Value));
                    d.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens the list of saved documents. A number placed in the static sanadNo is loaded by
        /// AnbarToAnbar_Activated once this form is active again.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            AnbarToAnbarAsnadList n = new AnbarToAnbarAsnadList("AnbarToAnbar");
            n.ShowDialog();
        }

        /// <summary>
        /// Deletes the whole document after an access check and a confirmation. When rows exist,
        /// one UsersHistory entry is written and each row's SodooreAsnad entries are removed before
        /// the anbarToAnbar rows themselves. The number box and the grid are then cleared, and
        /// status keeps its current value.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                if (Class1.HasAccessIUD("anbartoanbarDel"))
                {
                    if (MessageBox.Show("آیا مطمئن هستید که می خواهید سند به شماره " + this.nTextBox1.Text.Trim() + " را حذف نمائید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                    {
                        DataTable dts = new DataTable();
                        dts = MainAction.PublicSelect("select * from anbartoanbar where sanadNo = " + nTextBox1.SimpleText + " and fpCode = " + PublicVars.fpCode);
                        if (dts.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            UsersHistory.Reset();
                            UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                            UsersHistory.UsersHistory_description = "حدف سند انتقال بین انبارهای شماره " + nTextBox1.SimpleText;
                            UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                            UsersHistory.UsersHistory_userName = PublicVars.userName;
                            UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            UsersHistory.UsersHistory_source = "anbartoanbardelete";
                            UsersHistory.Insert(PublicVars.publicConString);

                            for (int i = 0; i < dts.Rows.Count; i++)
                            {
                                SodooreAsnad.DeleteShenavar(Convert.ToInt64(dts.Rows[i]["pk"]), 42, PublicVars.fpCode);
                                SodooreAsnad.Delete(Convert.ToInt64(dts.Rows[i]["pk"]), 42, PublicVars.fpCode);
                            }
                        }
                        // This delete runs outside the rows check, so it executes even when no
                        // rows matched.
                        MainAction.PublicIUD("delete from anbarToAnbar where sanadNo = " + nTextBox1.SimpleText + " and fpCode = " + PublicVars.fpCode);
                        nTextBox1.Text = string.Empty;
                        this.grid1.Rows.Clear();
                    }
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void toolStripButton14_Click(object sender, EventArgs e)
        {
        }

        private void grid1_CellLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(this.grid1);
        }

        /// <summary>
        /// Removes the current line after confirmation. A saved line's pk goes into deletedRowsPK
        /// so the next edit save deletes it; until then the database still holds the row. Trying to
        /// remove the placeholder row throws, and the exception is ignored.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("آیا مطمئن هستید که می خواهید این خط را حذف کنید?", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (this.grid1.Rows.Count > 0)
                    {
                        if (this.grid1["pk", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            deletedRowsPK.Add(this.grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        }
                    }

                    this.grid1.Rows.RemoveAt(grid1.CurrentCell.RowIndex);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renumbers the row headers after any removal.
        /// </summary>
        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            rowDeleted = true;
            SetRowNo();
        }

        /// <summary>
        /// The grid reuses its editing TextBox, so the handlers are detached before being attached.
        /// Without this, each edit would add another subscription and a single key would be handled
        /// several times.
        /// </summary>
        private void grid1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox tb = e.Control as TextBox;
            if (tb != null)
            {
                tb.KeyPress -= new KeyPressEventHandler(txt_KeyPress);
                tb.KeyUp -= new KeyEventHandler(txt_KeyUp);

                tb.KeyPress += new KeyPressEventHandler(txt_KeyPress);
                tb.KeyUp += new KeyEventHandler(txt_KeyUp);
            }
        }

        /// <summary>
        /// In the product column, any key except backspace (character 8) clears the cell and opens
        /// the product search, passing the typed character as a third argument. The key itself is
        /// not inserted into the cell, and an Enter is sent once the dialog has closed. Other
        /// columns accept typing normally.
        /// </summary>
        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name.ToLower() == "product")
                {
                    if (e.KeyChar != 8)
                    {
                        this.grid1["product", grid1.CurrentCell.RowIndex].Tag = null;
                        this.grid1["product", grid1.CurrentCell.RowIndex].Value = null;
                        wichFocus = "product";
                        List<int> ls = new List<int>();
                        ls.Add(1);
                        ProductSearch1 pro1 = new ProductSearch1("AnbarToAnbar", ls, e.KeyChar.ToString());
                        pro1.ShowDialog();
                        e.Handled = true;
                        SendKeys.Send("{ENTER}");
                    }
                }
            }
            catch
            {
            }
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Leaving the date field checks it against PrevDateUsers. With no rows for the period the
        /// date stays. Otherwise, a date this user may not modify is cleared, so the next save asks
        /// for a date.
        /// </summary>
        private void calendar2_Leave(object sender, EventArgs e)
        {
            DataTable dtprDate = new DataTable();
            dtprDate = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);
            if (dtprDate.Rows.Count == 0)
            {
                calendar2.Enabled = true;
            }
            else
            {
                if (Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), PublicVars.userPK) == false)
                {
                    calendar2.ClearDate();
                }
            }

        }

        private void a4ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void a5ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Prints the document with the default layout. A DataTable is built from the data rows,
        /// excluding the placeholder; quantity comes from the numeric Tag, and an empty serial
        /// becomes a single space. A null cell makes ToString throw, and the error is shown as a
        /// message.
        /// </summary>
        private void چاپToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves focus from grid1 to the filter box before the cells are read, which ends
                // any cell edit still in progress.
                toolStripButton10.Focus();
                DataTable dse = new DataTable();
                dse.Columns.Add("depoSource", typeof(string));
                dse.Columns.Add("depoDestination", typeof(string));
                dse.Columns.Add("product", typeof(string));
                dse.Columns.Add("serial", typeof(string));
                dse.Columns.Add("rowDescription", typeof(string));
                dse.Columns.Add("quantity", typeof(double));
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    DataRow dr = dse.NewRow();
                    dr["rowDescription"] = this.grid1["description", i].Value.ToString();
                    dr["depoSource"] = this.grid1["depoSource", i].Value.ToString();
                    dr["depoDestination"] = this.grid1["depoDestination", i].Value.ToString();
                    dr["product"] = this.grid1["product", i].Value.ToString();
                    dr["quantity"] = Convert.ToDouble(this.grid1["quantity", i].Tag);
                    if (this.grid1["serial", i].Value.ToString() == string.Empty)
                    {
                        dr["serial"] = " ";
                    }
                    else
                    {
                        dr["serial"] = this.grid1["serial", i].Value;
                    }
                    dse.Rows.Add(dr);
                }

                StiReport report = new StiReport();
                report.RegData(dse);

                StiViewerControl viewer = new StiViewerControl();
                viewer.Report = report;
                DataTable dtPCustomise = new DataTable();
                MainAction act = new MainAction();
                dtPCustomise = act.PublicSelectThread("select * from PrintCustomize where sourceForm = 'anbartoanbar' and sourcePattern = 'anbartoanbar' and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);
                // A layout customized for the pattern "anbartoanbar" is stored as bytes in
                // reportFile. It is written to a file under temp below the startup path and loaded
                // from there. Without one, the .mrt file under print is used.
                if (dtPCustomise.Rows.Count > 0)
                {
                    Class1.ConvertByteToFile(Application.StartupPath + "\\temp\\", dtPCustomise.Rows[0]["sourcePattern"].ToString() + ".mrt", (byte[])dtPCustomise.Rows[0]["reportFile"]);
                    report.Load(Application.StartupPath + "\\temp\\" + dtPCustomise.Rows[0]["sourcePattern"].ToString() + ".mrt");
                }
                else
                {
                    report.Load(Application.StartupPath + "\\print\\KharidForoosh\\anbartoanbar.mrt");
                }
                // The date, number and description are set as report variables after Compile and
                // before Show.
                report.Compile();
                report["date"] = this.calendar2.GetDate();
                report["sanadNo"] = this.nTextBox1.Text.Trim();
                report["totalDescription"] = textBox1.Text.Trim();
                viewer.Report.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same as the default print, but it uses the pattern "anbartoanbar-a5" and its own default
        /// file.
        /// </summary>
        private void چاپToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripButton10.Focus();
                DataTable dse = new DataTable();
                dse.Columns.Add("rowDescription", typeof(string));
                dse.Columns.Add("depoSource", typeof(string));
                dse.Columns.Add("depoDestination", typeof(string));
                dse.Columns.Add("product", typeof(string));
                dse.Columns.Add("serial", typeof(string));
                dse.Columns.Add("quantity", typeof(double));
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    DataRow dr = dse.NewRow();
                    dr["rowDescription"] = this.grid1["description", i].Value.ToString();
                    dr["depoSource"] = this.grid1["depoSource", i].Value.ToString();
                    dr["depoDestination"] = this.grid1["depoDestination", i].Value.ToString();
                    dr["product"] = this.grid1["product", i].Value.ToString();
                    dr["quantity"] = Convert.ToDouble(this.grid1["quantity", i].Tag);
                    if (this.grid1["serial", i].Value.ToString() == string.Empty)
                    {
                        dr["serial"] = " ";
                    }
                    else
                    {
                        dr["serial"] = this.grid1["serial", i].Value;
                    }
                    dse.Rows.Add(dr);
                }

                StiReport report = new StiReport();
                report.RegData(dse);

                StiViewerControl viewer = new StiViewerControl();
                viewer.Report = report;

                DataTable dtPCustomise = new DataTable();
                MainAction act = new MainAction();
                dtPCustomise = act.PublicSelectThread("select * from PrintCustomize where sourceForm = 'anbartoanbar' and sourcePattern = 'anbartoanbar-a5' and fpCode = " + PublicVars.fpCode, PublicVars.publicConString);
                if (dtPCustomise.Rows.Count > 0)
                {
                    Class1.ConvertByteToFile(Application.StartupPath + "\\temp\\", dtPCustomise.Rows[0]["sourcePattern"].ToString() + ".mrt", (byte[])dtPCustomise.Rows[0]["reportFile"]);
                    report.Load(Application.StartupPath + "\\temp\\" + dtPCustomise.Rows[0]["sourcePattern"].ToString() + ".mrt");
                }
                else
                {
                    report.Load(Application.StartupPath + "\\print\\KharidForoosh\\AnbarToAnbar-a5.mrt");

                }
                report.Compile();
                report["date"] = this.calendar2.GetDate();
                report["sanadNo"] = this.nTextBox1.Text.Trim();
                report["totalDescription"] = textBox1.Text.Trim();
                viewer.Report.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens print customization for the form "anbartoanbar" and the pattern "anbartoanbar",
        /// passing the default layout's folder and file name. The print handler later looks for
        /// this pattern in PrintCustomize.
        /// </summary>
        private void سفارشیسازیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Public.PrintCustomize.PCMain2 n = new Public.PrintCustomize.PCMain2("anbartoanbar", "anbartoanbar", Application.StartupPath + "\\print\\KharidForoosh\\", "AnbarToAnbar.mrt", 0);
            n.ShowDialog();
        }

        /// <summary>
        /// Same as above for the "anbartoanbar-a5" pattern used by the second print item.
        /// </summary>
        private void سفارشیسازیToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Public.PrintCustomize.PCMain2 n = new Public.PrintCustomize.PCMain2("anbartoanbar", "anbartoanbar-a5", Application.StartupPath + "\\print\\KharidForoosh\\", "anbartoanbar-a5.mrt", 0);
            n.ShowDialog();
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        /// <summary>
        /// Enter in the description moves to the grid. This completes the keyboard path number,
        /// date, description, grid that starts in nTextBox1_KeyDown.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                grid1.Focus();
            }
        }

        /// <summary>
        /// Offers every column except the pk columns to ColsVisible under this form's source name,
        /// then reapplies the saved choice straight away.
        /// </summary>
        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            List<string> colsName = new List<string>();
            List<string> colsTitle = new List<string>();
            for (int i = 0; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Name.ToLower() != "deposourcepk" && grid1.Columns[i].Name.ToLower() != "depodestinationpk" && grid1.Columns[i].Name.ToLower() != "kalapk" && grid1.Columns[i].Name.ToLower() != "pk")
                {
                    colsName.Add(grid1.Columns[i].Name);
                    colsTitle.Add(grid1.Columns[i].HeaderText);
                }
            }
            ColsVisible c = new ColsVisible("anbartoanbar", colsTitle, colsName);
            c.ShowDialog();
            SetVisibleCols();
        }

        private void toolStripButton12_ButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Imports one document. ExcelToFactorDT is emptied and DataImport is shown; then
        /// SetFactorFromExcel appends whatever rows ExcelToFactorDT holds to the current grid.
        /// </summary>
        private void ورودییکسندToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExcelToFactorDT.Rows.Clear();
            DataImport dei = new DataImport("anbartoanbar");
            dei.ShowDialog();
            SetFactorFromExcel();
        }

        /// <summary>
        /// The multi-document import needs the same access as creating a document. This handler
        /// only shows DataImport and does not change the grid.
        /// </summary>
        private void ورودیچندسندToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccessIUD("anbartoanbarnew"))
            {
                DataImport dnii = new DataImport("anbartoanbar2");
                dnii.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            moveUp();
        }

        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            moveDown();
        }

        /// <summary>
        /// Filters the visible lines as the filter text changes. Empty text shows every row.
        /// Otherwise a line stays visible when its product, depoSource, depoDestination, raw
        /// quantity Tag or serial contains the text, compared case-insensitively. The placeholder
        /// row is never hidden.
        /// </summary>
        private void toolStripButton10_TextChanged(object sender, EventArgs e)
        {
            if (toolStripButton10.Text == string.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    this.grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last character typed is ی, every ی becomes ي and the caret moves to the
                // end. The two letters look alike but are different characters, and Contains
                // compares characters. Setting Text raises this handler again, but the last
                // character is then no longer ی, so the replacement happens once.
                if (toolStripButton10.Text.Substring(toolStripButton10.Text.Length - 1, 1) == "ی")
                {
                    toolStripButton10.Text = toolStripButton10.Text.Replace("ی", "ي");
                    toolStripButton10.Select(toolStripButton10.Text.Length, 1);
                }
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    if (Convert.ToString(this.grid1["product", i].Value).ToLower().Contains(toolStripButton10.Text.Trim().ToLower()) || Convert.ToString(this.grid1["depoSource", i].Value).ToLower().Contains(toolStripButton10.Text.Trim().ToLower()) || Convert.ToString(this.grid1["depoDestination", i].Value).ToLower().Contains(toolStripButton10.Text.Trim().ToLower()) || Convert.ToString(this.grid1["quantity", i].Tag).ToLower().Contains(toolStripButton10.Text.Trim().ToLower()) || Convert.ToString(this.grid1["serial", i].Value).ToLower().Contains(toolStripButton10.Text.Trim().ToLower()))
                    {
                        this.grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        this.grid1.Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Line numbers are refreshed when rows are added, including bulk adds from GetInfo and the
        /// import.
        /// </summary>
        private void grid1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            SetRowNo();
        }

        private void grid1_ColumnSortModeChanged(object sender, DataGridViewColumnEventArgs e)
        {
            SetRowNo();
        }

        private void grid1_Sorted(object sender, EventArgs e)
        {
            SetRowNo();
        }

        /// <summary>
        /// Rebuilds the depo part of shenavarTbl from the grid. Class1.UnTikaShenavarGroupItems is
        /// applied to the Depo group, and then each row's source and destination depo is added
        /// through AddanItemToShenavar with its display text and pk. Rows whose pk is null, empty
        /// or "0" are skipped, and nothing is added when the grid holds only the placeholder. Each
        /// call returns the table, which replaces shenavarTbl.
        /// </summary>
        void SetShenavarElements()
        {
            Class1 shenc = new Class1();
            shenavarTbl = shenc.UnTikaShenavarGroupItems(shenavarTbl, Class1.ShenavarGroups.Depo);
            if (grid1.Rows.Count > 1)
            {
                foreach (DataGridViewRow fRow in grid1.Rows)
                {
                    if (fRow.Cells["depoSourcePK"].Value != null)
                    {
                        if (fRow.Cells["depoSourcePK"].Value.ToString() != string.Empty)
                        {
                            if (fRow.Cells["depoSourcePK"].Value.ToString() != "0")
                            {
                                shenavarTbl = shenc.AddanItemToShenavar(shenavarTbl, Class1.ShenavarGroups.Depo, fRow.Cells["depoSource"].Value.ToString(), Convert.ToInt64(fRow.Cells["depoSourcePK"].Value));

                            }
                        }
                    }
                    if (fRow.Cells["depoDestinationPK"].Value != null)
                    {
                        if (fRow.Cells["depoDestinationPK"].Value.ToString() != string.Empty)
                        {
                            if (fRow.Cells["depoDestinationPK"].Value.ToString() != "0")
                            {
                                shenavarTbl = shenc.AddanItemToShenavar(shenavarTbl, Class1.ShenavarGroups.Depo, fRow.Cells["depoDestination"].Value.ToString(), Convert.ToInt64(fRow.Cells["depoDestinationPK"].Value));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the depo entries before opening the shenavar dialog, so the dialog shows the
        /// grid's current depos.
        /// </summary>
        private void toolStripButton30_Click(object sender, EventArgs e)
        {
            SetShenavarElements();
            Shenavar sh = new Shenavar(shenavarTbl, "AnbarToAnbar");
            sh.ShowDialog();
        }
    }
}
