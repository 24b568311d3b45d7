/*
 * Loads `resid`/`havaleh` factor documents and DK purchase-request lines into grid1, then prices
 * and totals the current grid row. The two loaders join header and body rows for one header pk
 * within the current `PublicVars.fpCode`. For each line they look up product rows (and depo rows
 * for factor documents), fill display cells and tags, and call `GetUnitWithRow`. `FindPrice` snaps
 * the row's `a` and `b` cells to the nearest stored width and length for the product and writes
 * that size's price into `uniqPrice`. `CalcTPrice` then turns big and little unit quantities into
 * one count and multiplies it by that price. Cells keep raw numbers in `Tag` and money-formatted
 * text in `Value`, and all arithmetic reads the Tags.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Customization.CylaNo;
using Public.DBManagement;
using Public;
using Reports;
using Telerik.WinControls.UI;
using System.Security.Cryptography;
using Stimulsoft.Report;
using System.Web;
using Telerik.WinControls;
using Excel = Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Excel_2 = Microsoft.Office.Interop.Excel;
using calendar = WindowsFormsControlLibrary1.Calendar;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        #region Gets

        /// <summary>
        /// Fills the form from the header whose pk is `residHavalehPK1`, but only when its
        /// `factorType` is `resid` or `havaleh`. With no match it returns before touching any
        /// control. Each body line needs a products row and a depo row in the current `fpCode`,
        /// because `Rows[0]` of both lookups is read without a count check.
        /// </summary>
        void GetInfoResidHavaleh()
        {
            DataTable dt = new DataTable();
            // `factorBody.pk` is aliased to `bodyPK` so the body line key stays reachable next to
            // the header columns brought in by the star.
            dt =
                MainAction.PublicSelect(
                    @"select factorBody.pk as bodyPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where (factorType = 'resid' or factorType = 'havaleh') and factorHeader.fpCode =  "
                    + PublicVars.fpCode + " and factorHeader.pk = " + residHavalehPK1);
            if (dt.Rows.Count < 1) { dt.Dispose(); return; }
            // All rows share one header, so the first row's `factorType` stands for the whole
            // document.
            residHavalehStatus = dt.Rows[0]["factorType"].ToString();
            // `PerformClick` runs the button's handler before the next line, so the customer,
            // date, header pk and status assigned below override anything that handler sets.
            toolStripButton1.PerformClick();
            // The date shown is today's date, not one read from the loaded header.
            calendar2.SetDate( CommonHelpers.GetCurrentDate() );
            // The combo keeps the customer key as text in `Tag` and shows the customer's name in
            // `Text`.
            comboBox1.Tag = dt.Rows[0]["customerPK"].ToString();
            comboBox1.Text = CommonHelpers.GetCustomerName(Convert.ToInt64(dt.Rows[0]["customerPK"]));
            headerPK = Convert.ToInt64(dt.Rows[0]["pk"]);
            // `status` becomes `"new"` even though an existing header was loaded; `headerPK` still
            // holds that header's pk.
            status = "new";
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();

            grid1.Rows.Clear();
            // Adding a count of rows to the cleared grid makes grid indices 0..n−1 line up with
            // the rows of `dt`.
            grid1.Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt1 =
                    MainAction.PublicSelect(
                        @"select * from products where pk = " + dt.Rows[i]["productPK"] + " and fpCode = " + PublicVars.fpCode);
                grid1["kalapk", i].Value = dt.Rows[i]["productPK"].ToString();
                grid1["product", i].Value = dt1.Rows[0]["name"].ToString();
                // The product `Tag` holds the product code, which `CalcTPrice` converts to long to
                // find the product's scale.
                grid1["product", i].Tag = dt1.Rows[0]["code"].ToString();
                grid1["kalaCode", i].Value = dt1.Rows[0]["code"].ToString();
                grid1["serial", i].Value = dt1.Rows[0]["serialNo"].ToString();
                grid1["pk", i].Value = dt.Rows[i]["bodyPK"].ToString();
                dt2 =
                    MainAction.PublicSelect(
                        @"select * from depo where pk = " + dt.Rows[i]["depopk"] + " and fpCode = " + PublicVars.fpCode);
                grid1["anbarpk", i].Value = dt.Rows[i]["depoPK"].ToString();
                // The depo cell shows code and name together, while its `Tag` keeps the code
                // alone.
                grid1["depo", i].Value = dt2.Rows[0]["code"].ToString() + " " + dt2.Rows[0]["name"].ToString();
                grid1["depo", i].Tag = dt2.Rows[0]["code"].ToString();
                GetUnitWithRow(i);
                grid1["bigUnitQuantity", i].Tag = dt.Rows[i]["bigUnitQuantity"].ToString();
                grid1["bigUnitQuantity", i].Value = CommonHelpers.money(dt.Rows[i]["bigUnitQuantity"].ToString());
                grid1["littleUnitQuantity", i].Tag = dt.Rows[i]["littleUnitQuantity"].ToString();
                grid1["littleUnitQuantity", i].Value = CommonHelpers.money(dt.Rows[i]["littleUnitQuantity"].ToString());
            }
            dt1.Dispose();
            dt2.Dispose();
            comboBox1.Focus();
            grid1.Focus();
            dt.Dispose();
        }
        /// <summary>
        /// Adds one row per DKBody line of the DKHeader whose pk is `darkhastKharidPK`, filling
        /// only product key, name, code and serial; depot, quantities and prices are left empty.
        /// The grid is not cleared here, and cells are written at indices 0 through n−1.
        /// </summary>
        void GetInfoDarkhastKharid()
        {
            DataTable dt = new DataTable();
            dt =
                MainAction.PublicSelect(
                    @"select DKBody.pk as bodyPK,* from DKHeader inner join DKBody on DKHeader.pk = DKBody.headerPK where DKHeader.fpCode =  "
                    + PublicVars.fpCode + " and DKHeader.pk = " + darkhastKharidPK);
            if (dt.Rows.Count < 1) { dt.Dispose(); return; }
            DataTable dt1 = new DataTable();

            grid1.Rows.Add(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt1 =
                    MainAction.PublicSelect(
                        @"select * from products where pk = " + dt.Rows[i]["productPK"] + " and fpCode = " + PublicVars.fpCode);
                grid1["kalapk", i].Value = dt.Rows[i]["productPK"].ToString();
                grid1["product", i].Value = dt1.Rows[0]["name"].ToString();
                grid1["product", i].Tag = dt1.Rows[0]["code"].ToString();
                grid1["kalaCode", i].Value = dt1.Rows[0]["code"].ToString();
                grid1["serial", i].Value = dt1.Rows[0]["serialNo"].ToString();
                GetUnitWithRow(i);
            }
            // `darkhastKharidPK` is reset only when a header was found; the early return above
            // leaves it unchanged.
            darkhastKharidPK = 0;
            grid1.Focus();
            dt.Dispose();
        }
        #endregion



        #region Methods
        /// <summary>
        /// Prices the current row by snapping cell `a` and cell `b`, each scaled by 100, to the
        /// nearest `widthNum` and `lengthNum` stored for the row's product. It then reads `val`
        /// from `cylanoSize` for that width and length pair. Any exception, including reading
        /// `Rows[0]` of an empty table, is swallowed and leaves `uniqPrice` as it was.
        /// </summary>
        void FindPrice()
        {

            try
            {
                DataTable dt = new DataTable();
                DataTable dt1 = new DataTable();
                DataTable dt2 = new DataTable();
                DataTable dt3 = new DataTable();

                // `dt` holds widths at or above the target in ascending order and `dt1` those at
                // or below in descending order, so `Rows[0]` of each is the nearest ceiling and
                // floor. An exact match appears in both.
                dt = MainAction.PublicSelect(@"select * from cylanoWidth where widthNum >= "+ Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100 +" and productPK = "+ Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) + " and fpCode = "+ PublicVars.fpCode+ " order by widthNum asc");
                dt1 = MainAction.PublicSelect(@"select * from cylanoWidth where widthNum <= " + Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100 + " and productPK = " + Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode + " order by widthNum desc");
                long widthPK = 0;
                double w1 = 0;
                double w2 = 0;
                // A missing neighbour counts as 0, so its distance from the target equals the
                // target itself.
                if (dt.Rows.Count == 0)
                {
                    w2 = 0;
                }
                else
                {
                    w2 = Convert.ToDouble(dt.Rows[0]["widthNum"]);
                }

                if (dt1.Rows.Count == 0)
                {
                    w1 = 0;
                }
                else
                {
                    w1 = Convert.ToDouble(dt1.Rows[0]["widthNum"]);
                }

                // Example: `a` = 1.22 gives 122; with widths 120 and 130 the floor is 2 away and
                // the ceiling 8, so the floor's pk wins. For `a` = 1.25 both are 5 away and the
                // tie goes to the ceiling, as does an exact match where both distances are 0.
                if ((Math.Abs(Convert.ToDouble(w2) - (Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100))) > (Math.Abs(Convert.ToDouble(w1) - (Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100))))
                {
                    // This branch reads `dt1` even when it is empty. A target of 40 with only
                    // width 100 stored gives distances 60 against 40, so `Rows[0]` throws and the
                    // catch ends the method without changing the price.
                    widthPK = Convert.ToInt64(dt1.Rows[0]["pk"]);
                }
                else if ((Math.Abs(Convert.ToDouble(w2) - (Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100))) < (Math.Abs(Convert.ToDouble(w1) - (Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100))))
                {
                    widthPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                }
                else if ((Math.Abs(Convert.ToDouble(w2) - (Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100))) == (Math.Abs(Convert.ToDouble(w1) - (Convert.ToDouble(grid1["a", grid1.CurrentCell.RowIndex].Value) * 100))))
                {
                    // If both tables are empty the distances tie at the target value and this read
                    // of `dt` throws, ending the method silently.
                    widthPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                }

                double l1 = 0;
                double l2 = 0;
                // Length follows the same nearest-neighbour rule on cell `b`, with ties again
                // going to the larger stored length.
                dt2 = MainAction.PublicSelect(@"select * from cylanoLength where lengthNum >= " + Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100 + " and productPK = " + Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode + " order by lengthNum asc ");
                dt3 = MainAction.PublicSelect(@"select * from cylanoLength where lengthNum <= " + Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100 + " and productPK = " + Convert.ToInt64(grid1["kalapk", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode + " order by lengthNum desc");
                if (dt2.Rows.Count == 0)
                {
                    l2 = 0;
                }
                else
                {
                    l2 = Convert.ToDouble(dt2.Rows[0]["lengthNum"]);
                }

                if (dt3.Rows.Count == 0)
                {
                    l1 = 0;
                }
                else
                {
                    l1 = Convert.ToDouble(dt3.Rows[0]["lengthNum"]);
                }
                long lenghtPK = 0;
                if ((Math.Abs(Convert.ToDouble(l2) - (Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100))) > (Math.Abs(Convert.ToDouble(l1) - (Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100))))
                {
                    lenghtPK = Convert.ToInt64(dt3.Rows[0]["pk"]);
                }
                else if ((Math.Abs(Convert.ToDouble(l2) - (Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100))) < (Math.Abs(Convert.ToDouble(l1) - (Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100))))
                {
                    lenghtPK = Convert.ToInt64(dt2.Rows[0]["pk"]);
                }
                else if ((Math.Abs(Convert.ToDouble(l2) - (Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100))) == (Math.Abs(Convert.ToDouble(l1) - (Convert.ToDouble(grid1["b", grid1.CurrentCell.RowIndex].Value) * 100))))
                {
                    lenghtPK = Convert.ToInt64(dt2.Rows[0]["pk"]);
                }
                DataTable dt4 = new DataTable();
                // `widthPK` and `lenghtPK` together pick one `cylanoSize` row; when none exists
                // the price becomes 0 in both `Tag` and `Value`.
                dt4 = MainAction.PublicSelect(@"select * from cylanoSize where widthPK = "+ widthPK + " and lengthPK = "+ lenghtPK + " and fpCode = "+PublicVars.fpCode);
                if (dt4.Rows.Count < 1)
                {
                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = 0;
                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = "0";
                }
                else
                {
                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(dt4.Rows[0]["val"].ToString());
                    // `Tag` keeps the raw `val` so `CalcTPrice` can multiply it, while `Value`
                    // holds the formatted text.
                    grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = dt4.Rows[0]["val"];
                }
                dt.Dispose();
                dt1.Dispose();
                dt2.Dispose();
                dt3.Dispose();
            }
            catch { return; }
        }
        
        /// <summary>
        /// Sets the shared `quantity` field, the `quan` cell and `totalPrice1` for the current row
        /// from its unit quantities and the `uniqPrice` Tag that `FindPrice` writes. Branch checks
        /// compare the formatted `Value` text with `"0"`, but the arithmetic reads the raw Tags; an
        /// unset Tag converts to 0. Errors are swallowed, leaving earlier results in place.
        /// </summary>
        void CalcTPrice()
        {
            try
            {
                // An empty big-unit cell is written as `"0"` in both `Tag` and `Value`, and the
                // row is priced on little units alone.
                if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value == null)
                {
                    grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Tag = "0";
                    grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value = "0";
                    quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                }
                else
                {
                    if (grid1["bigunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                    {
                        if (grid1["littleunitQuantity", grid1.CurrentCell.RowIndex].Value.ToString() != "0")
                        {


                            // A product cell holding a single space counts as no product, and the
                            // row is left unpriced.
                            if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                            {
                                DataTable dt = new DataTable();
                                // Products are matched by the code kept in the product cell's
                                // `Tag`; `littleScale` from the joined `productsScale` row
                                // converts big units into little units.
                                dt =
                                    MainAction.PublicSelect(@"select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + PublicVars.fpCode + " and products.code= " + Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                // When the product or its scale row is missing, nothing on the row
                                // is updated.
                                if (dt.Rows.Count > 0)
                                {
                                    // Example: big 2, `littleScale` 12 and little 5 give 2 × 12 +
                                    // 5 = 29; with a `uniqPrice` of 1000 the total Tag is 29000.
                                    double d = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(dt.Rows[0]["littleScale"]);
                                    d += Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                                    quantity = d;
                                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = d * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value =
                                        CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                                dt.Dispose();
                            }
                        }
                        else
                        {
                            if (grid1["product", grid1.CurrentCell.RowIndex].Value.ToString() != " ")
                            {
                                DataTable dt = new DataTable();

                                dt =
                                    MainAction.PublicSelect(@"select products.code , products.scale , productsScale.bigScale, productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.fpcode= " + PublicVars.fpCode + " and products.code= " + Convert.ToInt64(grid1["product", grid1.CurrentCell.RowIndex].Tag));
                                if (dt.Rows.Count > 0)
                                {
                                    // Little units read `"0"` here, so only the big units,
                                    // converted by `littleScale`, make up the quantity.
                                    double d = Convert.ToDouble(grid1["bigUnitQuantity", grid1.CurrentCell.RowIndex].Tag) *
                                               Convert.ToDouble(dt.Rows[0]["littleScale"]);
                                    quantity = d;
                                    grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = d * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                                    grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value =
                                        CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                                }
                                dt.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // With big units at `"0"` no scale lookup is needed, and the little-unit
                        // `Tag` is the whole quantity.
                        quantity = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag);
                        grid1["quan", grid1.CurrentCell.RowIndex].Value = quantity;
                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag = Convert.ToDouble(grid1["littleUnitQuantity", grid1.CurrentCell.RowIndex].Tag) * Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag);
                        grid1["totalPrice1", grid1.CurrentCell.RowIndex].Value = CommonHelpers.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
