/*
 * Builds a grid with one row per product in the passed-in table, each holding a money figure
 * summed over the given date range, then sets a status cell by the figure's sign and totals every
 * figure into label2. The constructor only stores its arguments. Load adds the columns of the list
 * table, and Shown then calls GetInfo, so the table's schema exists before anything is written to
 * it. GetInfo follows one of two paths chosen by reportType: "standard" queries invoice lines per
 * product and sums Class1.SZCalc over them, while "orf" sends a product-by-depot request table to
 * BTS.BTSCalcOrf and totals each product's rows with SZCalcProductTotalOrf. Nearly every other
 * handler reads the hidden pk cell of the grid's current row, then either runs an aggregate query
 * and shows the answer in a message box or opens another report form for that product. The search
 * box hides rows that do not match, and the toolbar prints through a Stimulsoft template or
 * exports the grid to Excel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using DBManagement = Public.DBManagement;

namespace Reports.SoodoZian
{
    public partial class SZKalaGrid : Form
    {
         /// <summary>
         /// Working table for the "standard" path only; GetInfo fills it with one row per product
         /// and sorts it through a DataView before copying it into the grid. Its columns are added
         /// in SZKalaGrid_Load, so it must not be used before Load has run. The "orf" path declares
         /// a local with the same name, which leaves this field untouched.
         /// </summary>
         DataTable list = new DataTable();
        /// <summary>
        /// Range bounds go straight into SQL as quoted strings and are compared as text, so they
        /// must use a zero-padded format such as 1400/01/05 for the &gt;= and &lt;= tests to order
        /// correctly.
        /// </summary>
        string firstDate;
        string secondDate;
        string firstDateYear;
        /// <summary>
        /// Caller's product list. It must have a pk column; the "orf" path also reads code, name
        /// and serialNo from it directly.
        /// </summary>
        DataTable products;
        /// <summary>
        /// Chooses the GetInfo branch. Only "standard" and "orf" add rows; with any other value the
        /// grid stays empty and label2 ends as Class1.money("0") with no sign word.
        /// </summary>
        string reportType;

        /// <summary>
        /// Only stores the arguments before the designer builds the controls; no query runs until
        /// the form is shown.
        /// </summary>
        public SZKalaGrid(string firstDate, string secondDate, string firstDateYear, DataTable products,string reportType)
        {
            this.reportType = reportType;
            this.firstDate = firstDate;
            this.secondDate = secondDate;
            this.firstDateYear = firstDateYear;
            this.products = products;
            InitializeComponent();
        }

        /// <summary>
        /// Fills grid1 and label2 for every product. Any exception stops the rest of the work and
        /// is reported with the product index reached, so a failure leaves a partly filled grid and
        /// a visible progress bar.
        /// </summary>
        void GetInfo()
        {
            // Index of the product being processed in the "standard" loop, appended to the error
            // message. The "orf" path never updates it, so errors there report 0.
            int repeat = 0;
            try
            {
                if (reportType == "standard")
                {
                    string stlist = string.Empty;
                    stlist = "(";
                    for (int i = 0; i < products.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            stlist += " products.pk = " + products.Rows[i]["pk"];
                        }
                        else
                        {
                            stlist += " or products.pk = " + products.Rows[i]["pk"];
                        }
                    }
                    stlist += ")";




                    DataTable dt = new DataTable();
                    // An empty product table skips all queries; the view below then has no rows
                    // and the grid stays empty.
                    if (products.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // The bar counts products; it is reset further down to count grid rows
                        // while they are written.
                        progressBar1.Maximum = products.Rows.Count;
                        for (int j = 0; j < products.Rows.Count; j++)
                        {
                            repeat = j;
                            progressBar1.Value = j;
                            DataTable headers = new DataTable();

                            // Fetches every invoice line for this product in the current fpCode
                            // and date range whose header type is foroosh, bkharid or carfix, in
                            // date order. Each line becomes one SZCalc call below, so one product
                            // with 40 such lines costs 40 calls.
                            headers = DBManagement.MainAction.PublicSelect("select quantity,totalPrice2,date,depoPK,factorHeader.factorType " +
                                "from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode inner join products on products.pk = factorBody.productPK where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and productPK = " + products.Rows[j]["pk"] +
                                " and date >= '" + firstDate + "' and date <= '" + secondDate + "' and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'bkharid' or factorHeader.factorType = 'carfix') order by date ");

                            // A product with no matching lines keeps 0 and still gets a row in the
                            // grid.
                            double szprice = 0;

                            for (int i = 0; i < headers.Rows.Count; i++)
                            {
                                // Each line's figure comes from Class1.SZCalc, called with false,
                                // the line's depot, the product pk, quantity, totalPrice2, date
                                // and invoice type; the results are simply added up, e.g. 1,200 +
                                // (-300) + 450 = 1,350.
                                double sz = Public.Class1.SZCalc(false, Convert.ToInt64(headers.Rows[i]["depoPK"]), Convert.ToInt64(products.Rows[j]["pk"]), Convert.ToDouble(headers.Rows[i]["quantity"]), Convert.ToDouble(headers.Rows[i]["totalPrice2"]), headers.Rows[i]["date"].ToString(), headers.Rows[i]["factorType"].ToString());
                                szprice += sz;
                            }

                            DataRow dr = list.NewRow();

                            DataTable productInfo = new DataTable();
                            // Re-reads the product's code, name, serial number and brand name. The
                            // left join keeps products with no brand, whose null brandName later
                            // turns into an empty string.
                            productInfo = DBManagement.MainAction.PublicSelect("select products.pk as productPK, brand.name as brandName," +
                                    "products.name as productName ,products.serialNo,products.code as productCode from products left join brand" +
                                     " on products.brandPK = brand.pk where products.fpCode =  " + Public.PublicVars.fpCode + " and products.pk = " + products.Rows[j]["pk"]);
                            // Rows[0] throws if the pk is not found under the current fpCode; the
                            // outer catch then shows the message with the product index.
                            dr["pk"] = productInfo.Rows[0]["productPK"].ToString();
                            // The names productcode and SerialNo differ in case from the query
                            // aliases; DataRow column lookup falls back to a case-insensitive
                            // match, so these still resolve.
                            dr["code"] = productInfo.Rows[0]["productcode"].ToString();
                            dr["name"] = productInfo.Rows[0]["productName"].ToString();
                            dr["serial"] = productInfo.Rows[0]["SerialNo"].ToString();
                            dr["szPrice"] = szprice;
                            dr["brand"] = productInfo.Rows[0]["brandName"].ToString();
                            list.Rows.Add(dr);
                        }
                    }

                    // Sort puts the largest figure first and breaks ties by product name, e.g.
                    // 5,000 then 800 then -200, with two products at 800 ordered alphabetically.
                    DataView view = new DataView(list);
                    view.Sort = "szPrice desc,name asc";
                    // Adds all rows in one call so that the loop below can write into them by
                    // index.
                    grid1.Rows.Add(view.Count);
                    progressBar1.Maximum = view.Count;
                    for (int i = 0; i < view.Count; i++)
                    {
                        progressBar1.Value = i;
                        grid1["pk", i].Value = view[i]["pk"].ToString();
                        grid1["code", i].Value = view[i]["code"].ToString();
                        grid1["name", i].Value = view[i]["name"].ToString();
                        grid1["brand", i].Value = view[i]["brand"].ToString();
                        grid1["serial", i].Value = view[i]["serial"].ToString();
                        // Tag holds the number that the status loop, the total and printing read;
                        // Value holds the same rounded number for display with the column's N0
                        // format. Math.Round uses banker's rounding by default, so 2.5 becomes 2
                        // and 3.5 becomes 4.
                        grid1["sz", i].Tag = Math.Round(Convert.ToDouble(view[i]["szPrice"]));
                        grid1["sz", i].Value = Math.Round(Convert.ToDouble(view[i]["szPrice"].ToString()));
                    }
                }
                // The two branches are independent ifs, not else-if, but reportType can match only
                // one of them.
                if (reportType == "orf")
                {
                    DataTable request = new DataTable();
                    List<long> depoPKs = new List<long>();
                    Class1 cs = new Class1();
                    // Depots to pair with each product in the request table.
                    depoPKs = cs.GetAllDepoPKs(true);
                    // request was created just above, so this test is always true and the three
                    // columns are always added.
                    if (request.Columns.Count == 0)
                    {
                        request.Columns.Add("productPK", typeof(long));
                        request.Columns.Add("depoPK", typeof(long));
                        request.Columns.Add("btsType", typeof(string));
                    }
                    // One request row per product and depot pair, e.g. 3 products and 4 depots
                    // give 12 rows, each with an empty btsType.
                    for (int i = 0; i < products.Rows.Count; i++)
                    {
                        for (int j = 0; j < depoPKs.Count; j++)
                        {
                            DataRow dr = request.NewRow();
                            dr["productPK"] = products.Rows[i]["pk"];
                            dr["depoPK"] = depoPKs[j];
                            dr["btsType"] = string.Empty;
                            request.Rows.Add(dr);
                        }
                    }

                    Reports.BTS.BTS bts = new Reports.BTS.BTS();
                    DataTable list = new DataTable();

                    // The returned table must carry product and radif columns, because the
                    // per-product Select below filters on the first and sorts on the second.
                    list = bts.BTSCalcOrf(request);
                    // Clears the grid so that rows are appended from index 0; the code below
                    // always writes to the last row.
                    grid1.Rows.Clear();
                    for (int i = 0; i < products.Rows.Count; i++)
                    {
                        // Picks this product's rows in radif order, e.g. filter "product =17"
                        // sorted "radif ASC".
                        DataRow[] rd = list.Select("product ="+products.Rows[i]["pk"],"radif ASC");
                        // Products with no returned rows are skipped, so unlike the "standard"
                        // path this grid can hold fewer rows than the product table.
                        if (rd.Length == 0)
                        {
                            continue;
                        }
                        else
                        {

                            // Copies the matching rows into a separate table to hand to the
                            // per-product total and disposes it once the grid row is written.
                            DataTable dtCardex = rd.CopyToDataTable();

                            double szPrice = cs.SZCalcProductTotalOrf(dtCardex);

                            grid1.Rows.Add();
                            grid1["pk", grid1.Rows.Count - 1].Value = products.Rows[i]["pk"];
                            grid1["code", grid1.Rows.Count - 1].Value = products.Rows[i]["code"];
                            grid1["name", grid1.Rows.Count - 1].Value = products.Rows[i]["name"];
                            // This path has no brand lookup, so the cell is set to an empty
                            // string; the search filter still needs a non-null value here.
                            grid1["brand", grid1.Rows.Count - 1].Value = "";
                            grid1["serial", grid1.Rows.Count - 1].Value = products.Rows[i]["serialNo"];
                            // Unlike the "standard" path the figure is not rounded, so the Tag,
                            // the total and the printed value carry the full double.
                            grid1["sz", grid1.Rows.Count - 1].Tag = szPrice;
                            grid1["sz", grid1.Rows.Count - 1].Value = szPrice;
                            dtCardex.Dispose();
                        }
                    } 
                    // Orders rows by the sz cell values, highest first, with no name tie-break as
                    // in the "standard" path.
                    grid1.Sort(grid1.Columns["sz"], ListSortDirection.Descending);
                }

                // Runs for both paths. A row whose figure is exactly 0 gets no status text and no
                // colour.
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    if (Convert.ToDouble(grid1["sz", i].Tag) > 0)
                    {
                        // The status word is one of the two literals used below for label2,
                        // coloured green for a positive figure and red for a negative one.
                        grid1["status", i].Value = "سود";
                        grid1["status", i].Style.ForeColor = System.Drawing.Color.Green;
                    }
                    if (Convert.ToDouble(grid1["sz", i].Tag) < 0)
                    {
                        grid1["status", i].Value = "زیان";
                        grid1["status", i].Style.ForeColor = System.Drawing.Color.Red;
                    }
                    // The running total is kept as text in label2, which the designer starts at
                    // "0"; each pass parses it and adds the row's Tag, e.g. "0" + 500 = "500",
                    // then "500" + (-200) = "300". The label must still hold a plain number here,
                    // which is why formatting waits until after the loop.
                    label2.Text = Convert.ToString(Convert.ToDouble(label2.Text) + Convert.ToDouble(grid1["sz", i].Tag));
                }
                // Only the final total's sign picks the word and colour for label2; a total of
                // exactly 0 gets neither.
                string sod = string.Empty;
                if (Convert.ToDouble(label2.Text) > 0)
                {
                    sod = "سود";
                    label2.ForeColor = Color.Green;
                }

                if (Convert.ToDouble(label2.Text) < 0)
                {
                    sod = "زیان";
                    label2.ForeColor = Color.Red;
                }

                // Class1.money formats the total, and the sign word follows after two spaces;
                // printing later passes this whole text to the report.
                label2.Text = Class1.money(label2.Text) + "  " + sod;

                // Reached only when no exception was thrown; on failure the bar stays visible.
                progressBar1.Visible = false;
            }
            catch (Exception gg)
            {
                MessageBox.Show(gg.Message + "     " + repeat.ToString());
            }
        }

        /// <summary>
        /// Opens the cardex form for the current row's product after checking the
        /// "CardexOneProduct" permission; a user without it only sees a message.
        /// </summary>
        void GoToCardexOneProduct()
        {
            ArrayList array = new ArrayList();
            if (Class1.HasAccess("CardexOneProduct"))
            {
                DataTable dt = new DataTable();
                // The dates 1300/01/01 and 1450/01/01 span far wider than this form's own range,
                // so the cardex is not limited to firstDate and secondDate; it also gets an empty
                // ArrayList and an empty DataTable.
                KharidForoosh.CardexOneProductGrid ccg = new KharidForoosh.CardexOneProductGrid(
                    Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "1300/01/01", "1450/01/01", array, true, dt, true);
                ccg.ShowDialog();
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sums discounts on purchase ('kharid') invoice lines for the current row's product within
        /// the form's date range and shows the sum in a message box. takhfifType 1 lines are added
        /// as amounts, and takhfifType 2 lines as a percentage of totalPrice1. For example a type 1
        /// discount of 50,000 plus a type 2 discount of 10 on a totalPrice1 of 2,000,000 (200,000)
        /// gives 250,000.
        /// </summary>
        void GetTakhfifProduct()
        {
            // An empty grid has no current row to read a pk from, so nothing is queried or shown.
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                DataTable dtP = new DataTable();
                dtP = DBManagement.MainAction.PublicSelect("select sum(factorBody.takhfifPrice) as price from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.fpCode = "
                    + Public.PublicVars.fpCode + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorBody.takhfifType = 1 and factorHeader.factorType = 'kharid' and factorHeader.date >= '"
                    + firstDate + "' and factorHeader.date <= '" + secondDate + "'");


                DataTable dtD = new DataTable();
                dtD = DBManagement.MainAction.PublicSelect("select sum((factorBody.takhfifPrice * factorBody.totalPrice1)/100) as price from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.fpCode = "
                    + Public.PublicVars.fpCode + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorBody.takhfifType = 2 and factorHeader.factorType = 'kharid' and factorHeader.date >= '"
                    + firstDate + "' and factorHeader.date <= '" + secondDate + "'");

                double p;

                double d = 0;



                // A SUM over no matching lines returns one row holding NULL; both that case and a
                // missing row count as 0.
                if (dtP.Rows.Count < 1)
                {
                    p = 0;
                }
                else
                {
                    if (dtP.Rows[0]["price"] == DBNull.Value)
                    {
                        p = 0;
                    }
                    else
                    {
                        p = Convert.ToDouble(dtP.Rows[0]["price"]);
                    }
                }


                // Same zero handling for the percentage sum.
                if (dtD.Rows.Count < 1)
                {
                    d = 0;
                }
                else
                {
                    if (dtD.Rows[0]["price"] == DBNull.Value)
                    {
                        d = 0;
                    }
                    else
                    {
                        d = Convert.ToDouble(dtD.Rows[0]["price"]);

                    }

                }
                // Class1.money formats the combined discount; the message also repeats the two
                // range dates.
                MessageBox.Show("از تاریخ " + firstDate + " تا تاریخ " + secondDate +
                    " مبلغ " + Class1.money((p + d).ToString()) + " تخفیف گرفته ایم", "توجه",
                 MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

       /// <summary>
       /// Same two-part sum as GetTakhfifProduct, but over sale ('foroosh') invoices: amount
       /// discounts (type 1) plus percentage discounts (type 2) of totalPrice1 divided by 100,
       /// within the form's date range.
       /// </summary>
       void SetTakhfifProduct()
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                DataTable dtP = new DataTable();
                dtP = DBManagement.MainAction.PublicSelect("select sum(factorBody.takhfifPrice) as price from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.fpCode = "
                    + Public.PublicVars.fpCode + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorBody.takhfifType = 1 and factorHeader.factorType = 'foroosh' and factorHeader.date >= '"
                    + firstDate + "' and factorHeader.date <= '" + secondDate + "'");


                DataTable dtD = new DataTable();
                dtD = DBManagement.MainAction.PublicSelect("select sum((factorBody.takhfifPrice * factorBody.totalPrice1)/100) as price from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.fpCode = "
                    + Public.PublicVars.fpCode + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorBody.takhfifType = 2 and factorHeader.factorType = 'foroosh' and factorHeader.date >= '"
                    + firstDate + "' and factorHeader.date <= '" + secondDate + "'");

                double p;

                double d = 0;



                // A NULL sum (no matching lines) or a missing row counts as 0.
                if (dtP.Rows.Count < 1)
                {
                    p = 0;
                }
                else
                {
                    if (dtP.Rows[0]["price"] == DBNull.Value)
                    {
                        p = 0;
                    }
                    else
                    {
                        p = Convert.ToDouble(dtP.Rows[0]["price"]);
                    }
                }


                if (dtD.Rows.Count < 1)
                {
                    d = 0;
                }
                else
                {
                    if (dtD.Rows[0]["price"] == DBNull.Value)
                    {
                        d = 0;
                    }
                    else
                    {
                        d = Convert.ToDouble(dtD.Rows[0]["price"]);

                    }

                }
                MessageBox.Show("از تاریخ " + firstDate + " تا تاریخ " + secondDate +
                    " مبلغ " + Class1.money((p + d).ToString()) + " تخفیف داده ایم", "توجه",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sums the quantity on 'pamani' invoice lines for the current row's product within the
        /// date range. A NULL sum counts as 0, and the total is formatted with Class1.money even
        /// though it is a quantity.
        /// </summary>
        void SetAmani()
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                DataTable dtA = new DataTable();

                dtA = DBManagement.MainAction.PublicSelect("select sum(factorBody.quantity) as quantity from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.fpCode = "
                    + Public.PublicVars.fpCode + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and factorHeader.factorType = 'pamani' and factorHeader.date >= '"
                    + firstDate + "' and factorHeader.date <= '" + secondDate + "'");


                double a;

                if (dtA.Rows.Count < 1)
                {
                    a = 0;
                }
                else
                {
                    if (dtA.Rows[0]["quantity"] == DBNull.Value)
                    {
                        a = 0;
                    }
                    else
                    {
                        a = Convert.ToDouble(dtA.Rows[0]["quantity"]);
                    }
                }

                MessageBox.Show("از تاریخ " + firstDate + " تا تاریخ " + secondDate +
                   " مقدار " + Class1.money(a.ToString()) + " امانت داده ایم", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same as SetAmani but over 'damani' invoices: summed quantity for the current product in
        /// the date range, with NULL or no row treated as 0.
        /// </summary>
        void GetAmani()
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                DataTable dtA = new DataTable();

                dtA = DBManagement.MainAction.PublicSelect("select sum(factorBody.quantity) as quantity from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where factorBody.fpCode = "
                    + Public.PublicVars.fpCode + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and factorHeader.factorType = 'damani' and factorHeader.date >= '"
                    + firstDate + "' and factorHeader.date <= '" + secondDate + "'");


                double a;

                if (dtA.Rows.Count < 1)
                {
                    a = 0;
                }
                else
                {
                    if (dtA.Rows[0]["quantity"] == DBNull.Value)
                    {
                        a = 0;
                    }
                    else
                    {
                        a = Convert.ToDouble(dtA.Rows[0]["quantity"]);
                    }
                }

                MessageBox.Show("از تاریخ " + firstDate + " تا تاریخ " + secondDate +
                   " مقدار " + Class1.money(a.ToString()) + " امانت گرفته ایم", "توجه",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Load runs before Shown, so the context menu and the list table's columns are ready
        /// before GetInfo fills them.
        /// </summary>
        private void SZKalaGrid_Load(object sender, EventArgs e)
        {
            grid1.ContextMenuStrip = contextMenuStrip1;
            // Named "PK" while GetInfo writes dr["pk"] and reads view[i]["pk"]; DataTable column
            // lookup is case-insensitive when there is no exact match, so both names refer to this
            // column.
            list.Columns.Add("PK", typeof(Int64));
            list.Columns.Add("code", typeof(string));
            list.Columns.Add("name", typeof(string));
            list.Columns.Add("brand", typeof(string));
            list.Columns.Add("serial", typeof(string));
            list.Columns.Add("szPrice", typeof(double));
        }

        /// <summary>
        /// Runs the full computation once, after the form is first displayed, rather than in the
        /// constructor or Load.
        /// </summary>
        private void SZKalaGrid_Shown(object sender, EventArgs e)
        {
            GetInfo();
        }

        /// <summary>
        /// A double-click anywhere on the grid opens the cardex for the row that holds the current
        /// cell.
        /// </summary>
        private void grid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GoToCardexOneProduct();
        }

        /// <summary>
        /// Enter opens the same cardex as a double-click.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                GoToCardexOneProduct();
            }
        }

        /// <summary>
        /// The designer sets KeyPreview, so the form sees keys before the focused control. Every
        /// key code is first passed to MainForm.CallHotWideKey; Esc then closes the form, and
        /// Ctrl+P and Ctrl+E raise the toolbar buttons' Click handlers, so shortcuts and clicks
        /// share one path.
        /// </summary>
        private void SZKalaGrid_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            if (e.KeyCode == Keys.P && e.Control)
            {
                toolStripButton3.PerformClick();
            }
            if (e.KeyCode == Keys.E && e.Control)
            {
                toolStripButton5.PerformClick();
            }
        }

        /// <summary>
        /// Copies code, name, serial and the numeric Tag of every grid row, in the grid's current
        /// order and including rows hidden by the search box, into a table for the SZKala.mrt
        /// template. The template is loaded from the print\reports\SoodoZian folder under the
        /// application's startup path, then compiled, and the date and totalPrice variables are set
        /// afterwards. totalPrice gets label2's text, sign word included. Any failure, such as a
        /// missing template file, is shown as a message.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("code", typeof(string));
                dt.Columns.Add("name", typeof(string));
                dt.Columns.Add("serial", typeof(string));
                dt.Columns.Add("sz", typeof(double));
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["code"] = grid1["code", i].Value.ToString();
                    dr["name"] = grid1["name", i].Value.ToString();
                    dr["serial"] = grid1["serial", i].Value.ToString();
                    dr["sz"] = Convert.ToDouble(grid1["sz", i].Tag);
                    dt.Rows.Add(dr);
                }

                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();

                report.RegData(dt);

                Stimulsoft.Report.Viewer.StiViewerControl viewerControl = new Stimulsoft.Report.Viewer.StiViewerControl();
                viewerControl.Report = report;

                report.Load(Application.StartupPath + "\\print\\reports\\SoodoZian\\SZKala.mrt");

                report.Compile();
                report["date"] = Class1.GetCurrentDate();
                report["totalPrice"] = label2.Text.Trim();

                viewerControl.Report.Show(this);
            }
            catch (Exception ff)
            {
                MessageBox.Show(ff.Message);
            }
        }

        /// <summary>
        /// Finds the customer with the largest single sale quantity of the current product, over
        /// all dates rather than the form's range. Step one takes the maximum quantity on 'foroosh'
        /// lines, step two the latest date with that quantity, step three the latest time on that
        /// date, and step four a header matching quantity, date and time, whose customerPK is
        /// named. For example quantities 5, 12 and 12 give 12; if both 12s fall on different dates,
        /// the later date wins.
        /// </summary>
        private void کداممشتریبیشترینخریداینکالاراداشتهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid1.Rows.Count < 1)
                {
                }
                else
                {
                    DataTable dt = new DataTable();
                    dt = DBManagement.MainAction.PublicSelect("select max(quantity) as quantity from factorbody inner join factorHeader on factorBody.headercode = factorHeader.pk" +
                      " where factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value +
                      " and factorBody.fpcode = " + Public.PublicVars.fpCode + " and factorHeader.factorType = 'foroosh'");

                    // MAX over no rows returns one NULL row rather than no rows, so the NULL test
                    // below is what handles a product that was never sold.
                    if (dt.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        if (dt.Rows[0]["quantity"] == DBNull.Value)
                        {
                            MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            DataTable dtDate = new DataTable();

                            dtDate = DBManagement.MainAction.PublicSelect("select max(factorHeader.date) as date from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorHeader.factorType = 'foroosh' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtTime = new DataTable();

                            dtTime = DBManagement.MainAction.PublicSelect("select max(factorHeader.time) as time from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'foroosh' and factorHeader.fpCode = "
                                + Public.PublicVars.fpCode + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "'");

                            DataTable dtCustomerPK = new DataTable();

                            // When several headers share the same quantity, date and time, only
                            // the first returned row is used.
                            dtCustomerPK = DBManagement.MainAction.PublicSelect("select factorHeader.customerPK from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "' and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'foroosh' and factorHeader.time = '"
                                + dtTime.Rows[0]["time"] + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtUnit = new DataTable();

                            // The unit shown is the name of the littleUnit in the product's scale;
                            // if no unit row is found, Rows[0] throws and the catch shows the same
                            // not-found message.
                            dtUnit = DBManagement.MainAction.PublicSelect("select productsUnits.name from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsUnits.fpCode = "
                                + Public.PublicVars.fpCode + " and products.PK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);


                            MessageBox.Show(Class1.GetCustomerName(Convert.ToInt64(dtCustomerPK.Rows[0]["customerPK"])) + "  بیشترین خرید این کالا را به میزان  " + dt.Rows[0]["quantity"].ToString() + " " + dtUnit.Rows[0]["name"].ToString() + "   داشته است ", "اطلاعات",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens CustomersBuyProduct for the current row's product, passing only its pk.
        /// </summary>
        private void لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.CustomersBuyProduct cbp = new Reports.SoodoZian.CustomersBuyProduct(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                cbp.ShowDialog();
            }
        }

        /// <summary>
        /// Toolbar counterpart of the context-menu lookup above, with the same four-step search:
        /// maximum 'foroosh' quantity over all dates, latest date, latest time, then the customer
        /// of a matching header. The designer starts this menu item hidden.
        /// </summary>
        private void کداممشتریبیشترینخریدتعدادیاینکالاراداشتهفاکتورهایفروشToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid1.Rows.Count < 1)
                {
                }
                else
                {
                    DataTable dt = new DataTable();
                    dt = DBManagement.MainAction.PublicSelect("select max(quantity) as quantity from factorbody inner join factorHeader on factorBody.headercode = factorHeader.pk" +
                      " where factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value +
                      " and factorBody.fpcode = " + Public.PublicVars.fpCode + " and factorHeader.factorType = 'foroosh'");

                    if (dt.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        if (dt.Rows[0]["quantity"] == DBNull.Value)
                        {
                            MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            DataTable dtDate = new DataTable();

                            dtDate = DBManagement.MainAction.PublicSelect("select max(factorHeader.date) as date from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorHeader.factorType = 'foroosh' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtTime = new DataTable();

                            dtTime = DBManagement.MainAction.PublicSelect("select max(factorHeader.time) as time from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'foroosh' and factorHeader.fpCode = "
                                + Public.PublicVars.fpCode + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "'");

                            DataTable dtCustomerPK = new DataTable();

                            dtCustomerPK = DBManagement.MainAction.PublicSelect("select factorHeader.customerPK from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "' and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'foroosh' and factorHeader.time = '"
                                + dtTime.Rows[0]["time"] + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtUnit = new DataTable();

                            dtUnit = DBManagement.MainAction.PublicSelect("select productsUnits.name from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsUnits.fpCode = "
                                + Public.PublicVars.fpCode + " and products.PK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);


                            MessageBox.Show(Class1.GetCustomerName(Convert.ToInt64(dtCustomerPK.Rows[0]["customerPK"])) + "  بیشترین خرید این کالا را به میزان  " + dt.Rows[0]["quantity"].ToString() + " " + dtUnit.Rows[0]["name"].ToString() + "   داشته است ", "اطلاعات",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Toolbar counterpart: opens CustomersBuyProduct with the current row's pk.
        /// </summary>
        private void لیستمشتریانیکهاینکالاراخریدهاندToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.CustomersBuyProduct cbp = new Reports.SoodoZian.CustomersBuyProduct(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                cbp.ShowDialog();
            }
        }

        /// <summary>
        /// Same four-step search over purchase ('kharid') invoices, naming the counterparty of the
        /// largest single purchase of this product over all dates. The designer starts this toolbar
        /// item hidden.
        /// </summary>
        private void ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid1.Rows.Count < 1)
                {
                }
                else
                {
                    DataTable dt = new DataTable();
                    // The maximum quantity comes from 'kharid' lines; the later steps narrow it by
                    // latest date, then latest time, then a matching header.
                    dt = DBManagement.MainAction.PublicSelect("select max(quantity) as quantity from factorbody inner join factorHeader on factorBody.headercode = factorHeader.pk" +
                      " where factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value +
                      " and factorBody.fpcode = " + Public.PublicVars.fpCode + " and factorHeader.factorType = 'kharid'");

                    if (dt.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        if (dt.Rows[0]["quantity"] == DBNull.Value)
                        {
                            MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            DataTable dtDate = new DataTable();

                            dtDate = DBManagement.MainAction.PublicSelect("select max(factorHeader.date) as date from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorHeader.factorType = 'kharid' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtTime = new DataTable();

                            dtTime = DBManagement.MainAction.PublicSelect("select max(factorHeader.time) as time from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'kharid' and factorHeader.fpCode = "
                                + Public.PublicVars.fpCode + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "'");

                            DataTable dtCustomerPK = new DataTable();

                            dtCustomerPK = DBManagement.MainAction.PublicSelect("select factorHeader.customerPK from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "' and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'kharid' and factorHeader.time = '"
                                + dtTime.Rows[0]["time"] + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtUnit = new DataTable();

                            dtUnit = DBManagement.MainAction.PublicSelect("select productsUnits.name from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsUnits.fpCode = "
                                + Public.PublicVars.fpCode + " and products.PK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);


                            // The message puts the counterparty name after a leading literal word
                            // and ends with a different phrasing than the sale version.
                            MessageBox.Show("از " + Class1.GetCustomerName(Convert.ToInt64(dtCustomerPK.Rows[0]["customerPK"])) + "  بیشترین خرید این کالا را به میزان  " + dt.Rows[0]["quantity"].ToString() + " " + dtUnit.Rows[0]["name"].ToString() + "   داشته ایم ", "اطلاعات",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Context-menu copy of the purchase search: maximum 'kharid' quantity, latest date, latest
        /// time, then the matching header's customerPK. Any exception along the way is shown as the
        /// not-found message.
        /// </summary>
        private void ازچهکسیبیشترینخریداینکالاراداشتهایمToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid1.Rows.Count < 1)
                {
                }
                else
                {
                    DataTable dt = new DataTable();
                    dt = DBManagement.MainAction.PublicSelect("select max(quantity) as quantity from factorbody inner join factorHeader on factorBody.headercode = factorHeader.pk" +
                      " where factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value +
                      " and factorBody.fpcode = " + Public.PublicVars.fpCode + " and factorHeader.factorType = 'kharid'");

                    if (dt.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        if (dt.Rows[0]["quantity"] == DBNull.Value)
                        {
                            MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            DataTable dtDate = new DataTable();

                            dtDate = DBManagement.MainAction.PublicSelect("select max(factorHeader.date) as date from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + " and  factorHeader.factorType = 'kharid' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtTime = new DataTable();

                            dtTime = DBManagement.MainAction.PublicSelect("select max(factorHeader.time) as time from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'kharid' and factorHeader.fpCode = "
                                + Public.PublicVars.fpCode + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "'");

                            DataTable dtCustomerPK = new DataTable();

                            dtCustomerPK = DBManagement.MainAction.PublicSelect("select factorHeader.customerPK from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where factorbody.quantity = "
                                + dt.Rows[0]["quantity"] + " and factorHeader.date = '" + dtDate.Rows[0]["date"] + "' and factorBody.productPK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value + "  and factorHeader.factorType = 'kharid' and factorHeader.time = '"
                                + dtTime.Rows[0]["time"] + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode);

                            DataTable dtUnit = new DataTable();

                            dtUnit = DBManagement.MainAction.PublicSelect("select productsUnits.name from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where productsUnits.fpCode = "
                                + Public.PublicVars.fpCode + " and products.PK = " + grid1["pk", grid1.CurrentCell.RowIndex].Value);


                            MessageBox.Show("از  " + Class1.GetCustomerName(Convert.ToInt64(dtCustomerPK.Rows[0]["customerPK"])) + "  بیشترین خرید این کالا را به میزان  " + dt.Rows[0]["quantity"].ToString() + " " + dtUnit.Rows[0]["name"].ToString() + "   داشته ایم ", "اطلاعات",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("موردی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            
        }

        private void grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        /// <summary>
        /// Opens CustomersSaleProduct for the current row's product; only the pk is passed, not
        /// this form's dates.
        /// </summary>
        private void لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.CustomersSaleProduct csp = new Reports.SoodoZian.CustomersSaleProduct(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                csp.ShowDialog();
            }
        }

        /// <summary>
        /// Opens SZMahaneh for the current product. Only the pk is passed, so that form works over
        /// its own period rather than firstDate and secondDate.
        /// </summary>
        private void ماهانهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.SZMahaneh smm = new Reports.SoodoZian.SZMahaneh(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                smm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens SZFasliKala with the current product's pk only.
        /// </summary>
        private void فصلیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.SZFasliKala smm = new Reports.SoodoZian.SZFasliKala(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                smm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens SZNimsalKala with the current product's pk only.
        /// </summary>
        private void ماههToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.SZNimsalKala smm = new Reports.SoodoZian.SZNimsalKala(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                smm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens KharidKalaMahaneh for the current product's pk.
        /// </summary>
        private void آمارخریدماهانهوفصلیToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.KharidKalaMahaneh csp = new Reports.SoodoZian.KharidKalaMahaneh(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                csp.ShowDialog();
            }
        }

        /// <summary>
        /// Opens ForooshKalaMahaneh for the current product's pk.
        /// </summary>
        private void آمارفروشماهانهکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.ForooshKalaMahaneh csp = new Reports.SoodoZian.ForooshKalaMahaneh(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                csp.ShowDialog();
            }
        }

        /// <summary>
        /// Live filter: an empty box shows every row; otherwise a row stays visible only if its
        /// brand, sz, code, name or serial text contains the trimmed input. Contains is
        /// case-sensitive, and sz is matched against its raw value, not the N0 display, so "1500"
        /// matches but "1,500" does not. Any exception, such as a null cell value, is swallowed and
        /// leaves the remaining rows as they were.
        /// </summary>
        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (textBox4.Text == string.Empty)
                {
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        grid1.Rows[i].Visible = true;
                    }
                }
                else
                {
                    for (int i = 0; i < grid1.Rows.Count; i++)
                    {
                        // If the last typed character is the Persian yeh (U+06CC), every one in
                        // the box becomes the Arabic yeh (U+064A), so input matches text stored
                        // with the Arabic form. Setting Text raises this handler again, which
                        // performs the filtering with the new text; the outer loop then continues
                        // and the check does not trigger again. With zero grid rows the loop body
                        // never runs, so no replacement happens.
                        if (textBox4.Text.Substring(textBox4.Text.Length - 1, 1) == "ی")
                        {
                            textBox4.Text = textBox4.Text.Replace("ی", "ي");
                            // Moves the caret back to the end after the text is replaced, so
                            // typing continues at the end.
                            textBox4.Select(textBox4.Text.Length, 1);
                        }

                        if (grid1["brand", i].Value.ToString().Contains(textBox4.Text.Trim()) || grid1["sz", i].Value.ToString().Contains(textBox4.Text.Trim())
                            || grid1["code", i].Value.ToString().Contains(textBox4.Text.Trim()) || grid1["name", i].Value.ToString().Contains(textBox4.Text.Trim())
                            || grid1["serial", i].Value.ToString().Contains(textBox4.Text.Trim()))
                        {
                            grid1.Rows[i].Visible = true;
                        }
                        else
                        {
                            grid1.Rows[i].Visible = false;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Toolbar item for purchase-side discounts within the form's date range.
        /// </summary>
        private void چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            GetTakhfifProduct();
        }

        /// <summary>
        /// Toolbar item for sale-side discounts within the form's date range.
        /// </summary>
        private void چقدرتخفیفرویاینکالادادهایمToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SetTakhfifProduct();
        }

        /// <summary>
        /// Toolbar item for the 'pamani' quantity sum.
        /// </summary>
        private void چهتعداداینکالاراامانتدادهایمToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAmani();
        }

        /// <summary>
        /// Toolbar item for the 'damani' quantity sum.
        /// </summary>
        private void چهتعداداینکالاراامانتگرفتهایمToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetAmani();
        }

        /// <summary>
        /// Context-menu copy: opens CustomersSaleProduct for the current row's pk.
        /// </summary>
        private void لیستکسانیکهازآنهاخریدکردهایمToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.CustomersSaleProduct csp = new Reports.SoodoZian.CustomersSaleProduct(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                csp.ShowDialog();
            }
        }

        /// <summary>
        /// Context-menu copy: opens SZMahaneh with the current pk only.
        /// </summary>
        private void ماهانهToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.SZMahaneh smm = new Reports.SoodoZian.SZMahaneh(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                smm.ShowDialog();
            }
        }

        /// <summary>
        /// Context-menu copy: opens SZFasliKala with the current pk only.
        /// </summary>
        private void فصلیToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.SZFasliKala smm = new Reports.SoodoZian.SZFasliKala(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                smm.ShowDialog();
            }
        }

        /// <summary>
        /// Context-menu copy: opens SZNimsalKala with the current pk only.
        /// </summary>
        private void ماههToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.SZNimsalKala smm = new Reports.SoodoZian.SZNimsalKala(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                smm.ShowDialog();
            }
        }

        /// <summary>
        /// Context-menu copy: opens ForooshKalaMahaneh with the current pk only.
        /// </summary>
        private void آمارفروشماهانهکالاToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (grid1.Rows.Count < 1)
            {
            }
            else
            {
                Reports.SoodoZian.ForooshKalaMahaneh csp = new Reports.SoodoZian.ForooshKalaMahaneh(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                csp.ShowDialog();
            }
        }

        /// <summary>
        /// Context-menu route to the sale-side ('foroosh') discount sum.
        /// </summary>
        private void چقدرتخفیفرویاینکالادادهایمToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetTakhfifProduct();
        }

        /// <summary>
        /// Context-menu route to the purchase-side ('kharid') discount sum.
        /// </summary>
        private void چقدرتخفیفرویاینکالاگرفتهایمToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTakhfifProduct();
        }

        /// <summary>
        /// Context-menu route to the 'pamani' quantity sum.
        /// </summary>
        private void چهتعداداینکالارااماToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAmani();
        }

        /// <summary>
        /// Context-menu route to the 'damani' quantity sum.
        /// </summary>
        private void نتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetAmani();
        }

        /// <summary>
        /// Hands the whole grid to Class1.ExportToExcel; Ctrl+E reaches this through PerformClick.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            Public.Class1.ExportToExcel(grid1);
        }

        private void ریزسودوزیانToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Opens the detail form that matches the path used to build the grid, SZOneProduct for
        /// "standard" and SZOneProductOrf for "orf", with the current pk and the same date range,
        /// so the detail is computed the same way as the row's figure.
        /// </summary>
        private void ریزسودوزیانToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (reportType == "standard")
            {
                Reports.SoodoZian.SZOneProduct soz = new Reports.SoodoZian.SZOneProduct(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), firstDate, secondDate);
                soz.ShowDialog();
            }
            if (reportType == "orf")
            {
                Reports.SoodoZian.SZOneProductOrf soz = new Reports.SoodoZian.SZOneProductOrf(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), firstDate, secondDate);
                soz.ShowDialog();
            }
        }

        /// <summary>
        /// Wraps the current row's pk in a one-row table with a PK column, the shape CardexMR1
        /// takes for a product list, and opens it over this form's own date range rather than the
        /// wide range used by GoToCardexOneProduct.
        /// </summary>
        private void کاردکسمقداریریالیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("PK", typeof(Int64));

            DataRow dr = dt.NewRow();

            dr["PK"] = grid1["pk", grid1.CurrentCell.RowIndex].Value;

            dt.Rows.Add(dr);

            Reports.Cardex.CardexMR1 cm = new Reports.Cardex.CardexMR1(firstDate, secondDate, dt);
            cm.ShowDialog();
        }

        /// <summary>
        /// Opens SZAllFactors with no arguments; it does not depend on the selected row or the date
        /// range.
        /// </summary>
        private void سودوزیانتمامفاکتورهاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SZAllFactors sz = new SZAllFactors();
            sz.ShowDialog();
        }

        /// <summary>
        /// Return, Down arrow and Page Down (Keys.Next) move focus to the grid, so the user can go
        /// from searching straight to picking a row and pressing Enter to open its cardex.
        /// </summary>
        private void textBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down || e.KeyCode == Keys.Next)
            {
                grid1.Focus();
            }
        }

        private void textBox4_Enter(object sender, EventArgs e)
        {
            // Yellow marks the search box while it has focus; Leave sets it back to white.
            textBox4.BackColor = Color.Yellow;
        }

        private void textBox4_Leave(object sender, EventArgs e)
        {
            textBox4.BackColor = Color.White;
        }
    }
}
