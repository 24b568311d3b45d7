/*
 * Computes a line item's total quantity and total price in the invoice grid, and fills in a row's
 * unit from the product tables. CalcTPrice reads numeric values from cell Tags, writes displayed
 * values to cell Values, and stores the combined quantity in the form's quantity field. Both
 * methods query the database with the product code and a product-group code, then write results
 * straight into grid cells. Each method wraps its work in an empty catch, so any exception leaves
 * the row with whatever had already been written.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Public;
using System.Data.SqlClient;

using Public.DBManagement;

using DevComponents.DotNetBar.Controls;


namespace Kharidforoosh
{
    public partial class MainFormFactor : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Works only on the row of the grid's current cell, so that cell must be on the line being
        /// edited.
        /// </summary>
        private void CalcTPrice()
        {
            try
            {
                // With no big-unit entry, the cell is set to "0" in both Tag and Value, and the
                // total uses little units alone.
                if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value == null)
                {
                    grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                    grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                    // Quantities and unit price are read from Tag, not Value, because Value holds
                    // the display text.
                    quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                    // The numeric total goes in Tag, and its string form is passed to
                    // Public.Class1.money for the displayed Value.
                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = (Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag));
                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                }
                else
                {
                    // A big-unit value of "0" falls to the else branch, which prices little units
                    // only, like the null case but without rewriting the cell.
                    if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                    {
                        // Both units are set here, so the little-unit count is added to the
                        // converted big units.
                        if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value != null && grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {
                            // A product cell holding a single space counts as no product, and
                            // nothing is recalculated. A null product Value throws here and is
                            // swallowed by the catch.
                            if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                            {
                                DataTable tbl = new DataTable();
                                // littleScale is the number of little units in one big unit for
                                // this product's scale.
                                tbl = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale " + "" + "on products.scale = productsScale.pk where products.fpcode= " + fpCode1 + " and products.code= " + Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                if (tbl.Rows.Count > 0)
                                {
                                    // Example: 2 big units with a littleScale of 12, plus 5 little
                                    // units, gives 29. At a unit price of 100 the total is 2900.
                                    double total = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(tbl.Rows[0]["littleScale"]);
                                    total = total + Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                    quantity = total;
                                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(total * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag));
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                                // If no product row is found, quantity and totals stay unchanged.
                                tbl.Dispose();
                            }
                        }
                        else
                        {
                            // The little-unit count is null or "0", so only the big units are
                            // converted.
                            if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                            {
                                DataTable tbl = new DataTable();
                                tbl = MainAction.PublicSelect("select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale " + "" + "on products.scale = productsScale.pk where products.fpcode= " + fpCode1 + " and products.code= " + Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                if (tbl.Rows.Count > 0)
                                {
                                    // Example: 3 big units × littleScale 12 = 36 little units.
                                    double total = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(tbl.Rows[0]["littleScale"]);
                                    quantity = total;
                                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(total * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag));
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only little units were entered, so they are the quantity with no scale
                        // lookup.
                        quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                        grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = (Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag));
                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                    }

                }
            }
            catch { }
        }
       
        /// <summary>
        /// Fills the unit name, unit code and scale key for the given row from its product code. It
        /// uses PublicVars.fpCode, while CalcTPrice uses fpCode1.
        /// </summary>
        private void GetUnitWithRowIndex(int rowIndex)
        {
            try
            {
                DataTable tbl = new DataTable();
                // Rows with a null or empty code are left untouched.
                if (grid1.Rows[rowIndex].Cells["code"].Value != null)
                {
                    if (grid1.Rows[rowIndex].Cells["code"].Value.ToString() != string.Empty)
                    {
                        // The joins go from product to its scale, then from the scale's little
                        // unit to the unit record.
                        tbl = Public.DBManagement.MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName " + ",productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join"
                            + " productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + Convert.ToInt64(grid1.Rows[rowIndex].Cells["code"].Value) + " and products.fpCode = " + PublicVars.fpCode);
                        grid1.Rows[rowIndex].Cells["unit"].Value = tbl.Rows[0]["unitName"].ToString();
                        grid1.Rows[rowIndex].Cells["unit"].Tag = tbl.Rows[0]["unitCode"].ToString();
                        // Reading "PK" finds the selected pk column because DataTable column
                        // lookup ignores case.
                        grid1.Rows[rowIndex].Cells["vahedPK"].Value = tbl.Rows[0]["PK"].ToString();
                    }
                }
                // When the query returns no rows, Rows[0] throws before this line, so the table is
                // not disposed on that path.
                tbl.Dispose();
                
            }
            catch { }
            
        }
      
       
    }



}
