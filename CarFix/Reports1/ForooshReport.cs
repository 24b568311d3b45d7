/*
 * Builds a per-product sales report for invoices dated between two strings, adding purchase cost,
 * stock, profit and price-inquiry figures, and shows it in a grid that can be filtered, printed or
 * exported. The constructor only stores the range. Load writes the dates into labels, and Shown
 * runs GetInfo, which queries each sold product, collects the results in a DataTable and then
 * fills the grid. Each numeric cell gets the raw value in Tag and a money-formatted string in
 * Value. PrintA4 reads those Tags back for visible rows, so printing depends on GetInfo having
 * filled the grid, and the text-box filter decides which rows get printed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;


namespace CarFix.Reports1
{
    public partial class ForooshReport : Form
    {
        /// <summary>
        /// Bounds of the report, compared as text in SQL against factorHeader.date and
        /// dkheader.date; other queries here use "1300/01/01" and "1450/01/01" as open bounds, so
        /// these are expected in the same year/month/day text form.
        /// </summary>
        string date1,date2;
        /// <summary>
        /// Only stores the range; no query runs until the form is shown.
        /// </summary>
        public ForooshReport(string date1 , string date2)
        {
            this.date1 = date1;
            this.date2 = date2;
            InitializeComponent();
            
        }
        private void ForooshReport_Load(object sender, EventArgs e)
        {
            // Appends the current name and user from the shared public variables to the designer
            // title.
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
            label2.Text = date1;
            label3.Text = date2;
        }
        /// <summary>
        /// Rebuilds a flat table from the grid and shows it through a Stimulsoft report; type is
        /// "withSood" or "noSood" from the two print menu items and picks the template file with or
        /// without the profit column.
        /// </summary>
        private void PrintA4(string type)
        {
            try
            {
                // Price and quantity fields are typed double and filled from cell Tags, while sz
                // and mojoodiNow are copied as the display strings shown in the grid.
                DataTable dt = new DataTable();
                dt.Columns.Add("serial", typeof(string));
                dt.Columns.Add("name", typeof(string));
                dt.Columns.Add("BarCode1", typeof(string));

                dt.Columns.Add("minForooshPrice", typeof(double));
                dt.Columns.Add("lastPriceForooshUntilDate", typeof(double));
                dt.Columns.Add("lastPriceForoosh", typeof(double));
                dt.Columns.Add("forooshQuantity", typeof(double));
                dt.Columns.Add("forooshTotalPrice", typeof(double));
                dt.Columns.Add("lastKharidPrice", typeof(double));
                dt.Columns.Add("totalPriceKharid", typeof(double));
                dt.Columns.Add("averageKharidPrice", typeof(double));
                dt.Columns.Add("totalKharidAverage", typeof(double));
                dt.Columns.Add("sz", typeof(string));
                dt.Columns.Add("mojoodiNow", typeof(string));

                for (int i = 0; i < grid1.Rows.Count; i++)
                {

                    // Rows hidden by the search box are skipped, so the printout matches the
                    // filtered view.
                    if (grid1.Rows[i].Visible)
                    {
                        
                        DataRow dr = dt.NewRow();
                        dr["serial"] = grid1["serial", i].Value.ToString();
                        // Barcodes are looked up by the hidden pk column, and only the first
                        // element of the returned array goes into BarCode1.
                        string[] BarcodeArray =            Public.Class1.GetProoductBarcodes(Convert.ToInt64(grid1["pk", i].Value));
                        dr["BarCode1"] = BarcodeArray[0];
                        dr["name"] = grid1["name", i].Value.ToString();

                        dr["forooshQuantity"] = Convert.ToDouble(grid1["forooshQuantity", i].Tag);
                        dr["minForooshPrice"] = Convert.ToDouble(grid1["minForooshPrice", i].Tag);
                        dr["lastPriceForooshUntilDate"] = Convert.ToDouble(grid1["lastPriceForooshUntilDate", i].Tag);
                        dr["lastPriceForoosh"] = Convert.ToDouble(grid1["lastPriceForoosh", i].Tag);
                        dr["forooshTotalPrice"] = Convert.ToDouble(grid1["forooshTotalPrice", i].Tag);
                        dr["lastKharidPrice"] = Convert.ToDouble(grid1["lastKharidPrice", i].Tag);
                        dr["totalPriceKharid"] = Convert.ToDouble(grid1["totalPriceKharid", i].Tag);
                        dr["averageKharidPrice"] = Convert.ToDouble(grid1["averageKharidPrice", i].Tag);
                        dr["totalKharidAverage"] = Convert.ToDouble(grid1["totalKharidAverage", i].Tag);
                        dr["sz"] = grid1["soodLastKF", i].Value.ToString();
                        dr["mojoodiNow"] = grid1["mojoodiNow", i].Value.ToString();
                        
                        dt.Rows.Add(dr);
                    }
                }

                Stimulsoft.Report.StiReport r = new Stimulsoft.Report.StiReport();
                // The data is registered first, then the template is loaded and compiled, the
                // barcode type is set on the compiled report, and the date1/date2 report variables
                // are assigned before the viewer shows it.
                r.RegData(dt);
                Stimulsoft.Report.Viewer.StiViewerControl StiViewer1 = new Stimulsoft.Report.Viewer.StiViewerControl();
                StiViewer1.Report = r;
                if(type == "withSood")
                {
                    r.Load(System.Windows.Forms.Application.StartupPath + "\\print\\carfix\\forooshReport1.mrt");
                    
                }
                else if (type == "noSood")
                {
                    r.Load(System.Windows.Forms.Application.StartupPath + "\\print\\carfix\\ForooshReport1NoSZ.mrt");
                }
                r.Compile();
                r = Public.Class1.SetBarcodeType(r, "BarCode1");
                r["date1"] = date1;
                r["date2"] = date2;

                StiViewer1.Report.Show(this);
            }
            catch (Exception exx)
            {
                // Any failure while building or loading the report is only reported in a message
                // box and nothing is shown.
                MessageBox.Show(exx.Message);
            }
            
        }
        /// <summary>
        /// Opens the product card for the grid's current row, covering the whole
        /// 1300/01/01–1450/01/01 range and all contacts of the current fpCode, whatever range this
        /// report uses.
        /// </summary>
        private void GotoNextLevel()
        {
            if (grid1.Rows.Count > 0)
            {

                // Opening the card requires the named access right; without it the user only gets
                // a notice.
                if (Public.Class1.HasAccess("SoorathesabeAshkhas"))
                {
                    DataTable contactTreeView = new DataTable();
                    contactTreeView = Public.DBManagement.MainAction.PublicSelect("select pk from contacts where  fpCode = " + Public.PublicVars.fpCode);

                    System.Collections.ArrayList contactsPK = new System.Collections.ArrayList();
                    for (int j = 0; j < contactTreeView.Rows.Count; j++)
                    {
                        // Every contact pk of the current fpCode is passed in, so the card is not
                        // narrowed to any particular party.
                        contactsPK.Add(contactTreeView.Rows[j]["pk"]);
                    }
                    DataTable emptyDataTable = new DataTable();


                    // The product key comes from the hidden pk column of the row holding the
                    // current cell.
                    Reports.KharidForoosh.CardexOneProductGrid frm =
                        new Reports.KharidForoosh.CardexOneProductGrid(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString()), "1300/01/01", "1450/01/01", contactsPK, true, emptyDataTable, true);
                    frm.ShowDialog();
                }
                else
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Runs one set of queries per product sold in the range, fills dtPeyda row by row, and
        /// only after the loop copies everything into the grid; an exception anywhere in the loop
        /// therefore leaves the grid without any of this run's rows.
        /// </summary>
        private void GetInfo()
        {
            // Kept outside the try so the catch block can report the index of the product being
            // processed when the failure happened.
            int currentRow = 0;
            try
            {

                Public.Class1 cl = new Public.Class1();

                // The count is passed on to proccessNoDepo for the stock-to-date calculation.
                long serviceRowsCount = cl.TolidRowsCount();

                // Intermediate table holding one row per product; its column "totalKaridAverage"
                // is read under that spelling when filling the grid column "totalKharidAverage",
                // so both spellings must change together.
                DataTable dtPeyda = new DataTable();
                dtPeyda.Columns.Add("pk", typeof(string));
                dtPeyda.Columns.Add("serial", typeof(string));
                dtPeyda.Columns.Add("minForooshPrice", typeof(double));
                dtPeyda.Columns.Add("lastPriceForoosh", typeof(double));
                dtPeyda.Columns.Add("name", typeof(string));
                dtPeyda.Columns.Add("forooshQuantity", typeof(double));
                dtPeyda.Columns.Add("forooshTotalPrice", typeof(double));
                dtPeyda.Columns.Add("lastPriceForooshUntilDate", typeof(double));
                dtPeyda.Columns.Add("lastKharidPrice", typeof(double));
                dtPeyda.Columns.Add("totalPriceKharid", typeof(double));
                dtPeyda.Columns.Add("averageKharidPrice", typeof(double));
                dtPeyda.Columns.Add("totalKaridAverage", typeof(double));
                dtPeyda.Columns.Add("mojoodiNow", typeof(double));
                dtPeyda.Columns.Add("mojoodiToReport", typeof(double));
                dtPeyda.Columns.Add("lastMinForooshTime", typeof(string));
                dtPeyda.Columns.Add("soodLastKF", typeof(string));
                dtPeyda.Columns.Add("lastEstelam", typeof(double));
                dtPeyda.Columns.Add("lastEstelamDate", typeof(string));
                dtPeyda.Columns.Add("lastEstelamSZ", typeof(string));
                dtPeyda.Columns.Add("lastEstelamMinPrice", typeof(double));
                dtPeyda.Columns.Add("lastEstelamMinPriceSZ", typeof(string));
                progressBar1.Visible = true;
                DataTable dtKala = new DataTable();
                // Lists each product with type 1 that appears on a 'foroosh' or 'carfix' invoice
                // in the range for this fpCode, ordered by name; single quotes in the dates are
                // doubled before they go into the SQL text.
                dtKala = Public.DBManagement.MainAction.PublicSelect("select distinct(productPK) as productPK,products.name,products.serialNo,products.minForooshPrice from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk inner join products on products.pk = factorBody.productPK where factorHeader.date >= '" + date1.Replace("'", "''") + "' and factorHeader.date <= '" + date2.Replace("'", "''") + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and products.type = 1 and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix') order by name");
                // With no sold products the progress bar is hidden again and the grid stays empty.
                if (dtKala.Rows.Count < 1)
                {
                    progressBar1.Visible = false;
                    return;
                }
                // The bar's Value is set to the loop index, so it climbs from 0 to count - 1 as
                // products are processed.
                progressBar1.Maximum = dtKala.Rows.Count;
                DataTable dtfirstKarid = new DataTable();
                DataTable dtlastKarid = new DataTable();
                DataTable dtlastKarid2 = new DataTable();
                for (int i = 0; i < dtKala.Rows.Count; i++)
                {
                    currentRow = i;
                    progressBar1.Value = i;
                    DataRow drPeyda = dtPeyda.NewRow();
                    drPeyda["serial"] = dtKala.Rows[i]["serialNo"].ToString();
                    drPeyda["pk"] = dtKala.Rows[i]["productPK"].ToString();
                    drPeyda["name"] = dtKala.Rows[i]["name"].ToString();
                    drPeyda["minForooshPrice"] = dtKala.Rows[i]["minForooshPrice"].ToString();

                    // Only the first element of the returned array is used as the most recent sale
                    // price overall.
                    drPeyda["lastPriceForoosh"] = Public.Class1.GetPriceLastForoosh(Convert.ToInt64(dtKala.Rows[i]["productPK"]), Public.PublicVars.fpCode)[0];

                    // Last sale price up to date2; the profit columns below are computed from this
                    // value, not from the price overall.
                    drPeyda["lastPriceForooshUntilDate"] =  Public.Class1.GetPriceLastForooshUntilDate(Convert.ToInt64(dtKala.Rows[i]["productPK"]), Public.PublicVars.fpCode, date2);
                   
                    // Current stock is taken from a cardex run over the full open range.
                    drPeyda["mojoodiNow"] = Reports.Cardex.Cardex.CardexQuickNoDepo(Convert.ToInt64(dtKala.Rows[i]["productPK"]), "1300/01/01", "1450/01/01", Public.PublicVars.fpCode);
                    DataView dvMojoodi = new DataView();
                    dvMojoodi = Reports.Cardex.Cardex.proccessNoDepo(Convert.ToInt64(dtKala.Rows[i]["productPK"]), "1300/01/01", date2, Public.PublicVars.fpCode, serviceRowsCount);

                    // The last row of the processed view up to date2 holds the running balance, so
                    // its mandehquantity is the stock at the report's end date; an empty view
                    // would make this index -1.
                    drPeyda["mojoodiToReport"] = dvMojoodi[dvMojoodi.Count - 1]["mandehquantity"];

                    DataTable dtlastMinForooshMaxPK = new DataTable();
                    // The highest pk in the history table is taken as the latest change of minimum
                    // sale price. Its date and time are then read in a second query. A product with no
                    // history gets one row holding NULL.
                    dtlastMinForooshMaxPK = Public.DBManagement.MainAction.PublicSelect("select max(pk) as maxPK from ProductsMinForooshPriceHistory where productPK =  " + dtKala.Rows[i]["productPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                    // max() returns one row even when nothing matches, so a NULL maxPK is how "no
                    // history" shows up.
                    if (dtlastMinForooshMaxPK.Rows.Count > 0 && dtlastMinForooshMaxPK.Rows[0]["maxPK"] != DBNull.Value)
                    {
                        DataTable dt = new DataTable();
                        dt = Public.DBManagement.MainAction.PublicSelect("select date,time from ProductsMinForooshPriceHistory where fpCode = " + Public.PublicVars.fpCode + " and pk = " + dtlastMinForooshMaxPK.Rows[0]["maxPK"]);
                        if (dt.Rows.Count > 0)
                        {
                            drPeyda["lastMinForooshTime"] = dt.Rows[0]["date"] + " " + dt.Rows[0]["time"];
                        }
                        else
                        {
                            drPeyda["lastMinForooshTime"] = "";
                        }
                    }
                    else
                    {
                        drPeyda["lastMinForooshTime"] = "";
                    }



                    dtfirstKarid.Rows.Clear();
                    dtlastKarid.Rows.Clear();
                    dtlastKarid2.Rows.Clear();

                    // Sums quantity and totalPrice2 for this product on sale invoices in the
                    // range; the product was selected by the same filter, so at least one row
                    // feeds each sum.
                    dtfirstKarid = Public.DBManagement.MainAction.PublicSelect("select sum(quantity) as quantity,sum(totalPrice2) as totalPriceForoosh from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorHeader.date >= '" + date1.Replace("'", "''") + "' and factorHeader.date <= '" + date2.Replace("'", "''") + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and productPK = " + dtKala.Rows[i]["productPK"] + " and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix')");
                    drPeyda["forooshQuantity"] = dtfirstKarid.Rows[0]["quantity"];
                    drPeyda["forooshTotalPrice"] = dtfirstKarid.Rows[0]["totalPriceForoosh"];

                    double totalLastKharidPrices = 0;
                    // Finds the latest date up to date2 on which this product was on a 'kharid' or
                    // 'avaledore' invoice.
                    dtlastKarid = Public.DBManagement.MainAction.PublicSelect("select max(factorHeader.date) as maxDate from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorHeader.date <= '" + date2.Replace("'", "''") + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and productPK = " + dtKala.Rows[i]["productPK"] + " and (factorHeader.factorType = 'kharid' or factorHeader.factorType ='avaledore')");
                    // Fetches the purchase lines on that latest date; when several exist, only the
                    // first returned row is used below.
                    dtlastKarid2 = Public.DBManagement.MainAction.PublicSelect("select factorBody.quantity,factorBody.totalPrice2,factorBody.uniqPrice from factorBody inner join factorHeader on factorBody.headerCode = factorHeader.pk where factorHeader.date <= '" + date2.Replace("'", "''") + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date = '" + dtlastKarid.Rows[0]["maxDate"] + "' and (factorHeader.factorType = 'kharid' or factorHeader.factorType = 'avaledore') and factorBody.productPK = " + dtKala.Rows[i]["productPK"]);  

                    // With no earlier purchase, the last purchase price and its total are both set
                    // to 0.
                    if (dtlastKarid2.Rows.Count < 1)
                    {
                        totalLastKharidPrices = 0;
                        drPeyda["lastKharidPrice"] = 0;
                        drPeyda["totalPriceKharid"] = 0;
                    }
                    else {

                        totalLastKharidPrices = Convert.ToDouble(dtlastKarid2.Rows[0]["totalPrice2"]);
                        // Unit price of the last purchase is its line total divided by its
                        // quantity: 1000 over 3 units gives 333.33, stored rounded as 333.
                        drPeyda["lastKharidPrice"] = Math.Round(Convert.ToDouble(dtlastKarid2.Rows[0]["totalPrice2"]) / Convert.ToDouble(dtlastKarid2.Rows[0]["quantity"]));
                        // Sold quantity times the unrounded last unit price, rounded once: with 5
                        // sold and 1000/3 per unit this is 1666.67, stored as 1667.
                        drPeyda["totalPriceKharid"] = Math.Round(Convert.ToDouble(dtfirstKarid.Rows[0]["quantity"]) * (Convert.ToDouble(dtlastKarid2.Rows[0]["totalPrice2"]) / Convert.ToDouble(dtlastKarid2.Rows[0]["quantity"])));

                    }

                    // Profit against the last purchase is (last sale price up to date2 − last
                    // purchase price) × sold quantity, followed by the markup percent in brackets:
                    // sale 120, purchase 100, 5 sold gives 100 and "(20%)".
                    drPeyda["soodLastKF"] = Public.Class1.money(Convert.ToString(((Convert.ToDouble(drPeyda["lastPriceForooshUntilDate"]) - Convert.ToDouble(drPeyda["lastKharidPrice"])) * Convert.ToDouble(drPeyda["forooshQuantity"])))) + " (" + Math.Round((Convert.ToDouble(drPeyda["lastPriceForooshUntilDate"]) * 100) / Convert.ToDouble(drPeyda["lastKharidPrice"]) - 100) + "%)";
                     
                    // Average purchase price from the start of records up to date2, rounded to a
                    // whole number.
                    drPeyda["averageKharidPrice"] = Math.Round(Public.Class1.GetAveragePriceKharid(true, 0, Convert.ToInt64(dtKala.Rows[i]["productPK"]), "1300/01/01", date2, Public.PublicVars.fpCode));

                    // Sold quantity multiplied by the already rounded average purchase price, then
                    // rounded again.
                    drPeyda["totalKaridAverage"] = Math.Round(Convert.ToDouble(dtfirstKarid.Rows[0]["quantity"]) * Convert.ToDouble(drPeyda["averageKharidPrice"]));

                    double lastEstelamPirce = 0;
                    string lastEstelamDate = string.Empty;
                    double lastEstelamMinPrice = 0;

                    // Inquiry prices come back through out parameters; all of them stay 0 and the
                    // date stays empty when no inquiry is found.
                    GetLastEstelam(Convert.ToInt64(dtKala.Rows[i]["productPK"]), out lastEstelamPirce, out lastEstelamDate, out lastEstelamMinPrice);
                    drPeyda["lastEstelam"] = lastEstelamPirce;
                    drPeyda["lastEstelamDate"] = lastEstelamDate;
                    drPeyda["lastEstelamMinPrice"] = lastEstelamMinPrice;
                    // Same profit and percent formula as soodLastKF, measured against the
                    // manager's chosen inquiry price.
                    drPeyda["lastEstelamSZ"] = Public.Class1.money(Convert.ToString(((Convert.ToDouble(drPeyda["lastPriceForooshUntilDate"]) - Convert.ToDouble(drPeyda["lastEstelam"])) * Convert.ToDouble(drPeyda["forooshQuantity"])))) + " (" + Math.Round((Convert.ToDouble(drPeyda["lastPriceForooshUntilDate"]) * 100) / Convert.ToDouble(drPeyda["lastEstelam"]) - 100) + "%)";
                    // Same formula again, measured against the lowest price quoted in that
                    // inquiry.
                    drPeyda["lastEstelamMinPriceSZ"] = Public.Class1.money(Convert.ToString(((Convert.ToDouble(drPeyda["lastPriceForooshUntilDate"]) - Convert.ToDouble(drPeyda["lastEstelamMinPrice"])) * Convert.ToDouble(drPeyda["forooshQuantity"])))) + " (" + Math.Round((Convert.ToDouble(drPeyda["lastPriceForooshUntilDate"]) * 100) / Convert.ToDouble(drPeyda["lastEstelamMinPrice"]) - 100) + "%)";


                    dtPeyda.Rows.Add(drPeyda);
                }



                //******************grid***************
                if (dtPeyda.Rows.Count > 0)
                    grid1.Rows.Add(dtPeyda.Rows.Count);
                // Rows are appended, so grid indices 0..n-1 line up with dtPeyda only because the
                // grid starts empty; Shown, the only caller, fires once per form.
                for (int i = 0; i < dtPeyda.Rows.Count; i++)
                {
                    grid1["serial", i].Value = dtPeyda.Rows[i]["serial"].ToString();
                    grid1["pk", i].Value = dtPeyda.Rows[i]["pk"].ToString();
                    grid1["name", i].Value = dtPeyda.Rows[i]["name"].ToString();

                    // Tag keeps the raw number as text for PrintA4, while Value holds the
                    // money-formatted string that the user sees.
                    grid1["minForooshPrice", i].Tag = dtPeyda.Rows[i]["minForooshPrice"].ToString();
                    grid1["minForooshPrice", i].Value = Public.Class1.money(dtPeyda.Rows[i]["minForooshPrice"].ToString());
                    grid1["forooshQuantity", i].Tag = dtPeyda.Rows[i]["forooshQuantity"].ToString();
                    grid1["forooshQuantity", i].Value = Public.Class1.money(dtPeyda.Rows[i]["forooshQuantity"].ToString());
                    grid1["forooshTotalPrice", i].Tag = dtPeyda.Rows[i]["forooshTotalPrice"].ToString();
                    grid1["forooshTotalPrice", i].Value = Public.Class1.money(dtPeyda.Rows[i]["forooshTotalPrice"].ToString());
                    grid1["lastPriceForooshUntilDate", i].Tag = dtPeyda.Rows[i]["lastPriceForooshUntilDate"].ToString();
                    grid1["lastPriceForooshUntilDate", i].Value = Public.Class1.money(dtPeyda.Rows[i]["lastPriceForooshUntilDate"].ToString());
                    grid1["lastKharidPrice", i].Tag = dtPeyda.Rows[i]["lastKharidPrice"].ToString();
                    grid1["lastKharidPrice", i].Value = Public.Class1.money(dtPeyda.Rows[i]["lastKharidPrice"].ToString());
                    grid1["totalPriceKharid", i].Tag = dtPeyda.Rows[i]["totalPriceKharid"].ToString();
                    grid1["totalPriceKharid", i].Value = Public.Class1.money(dtPeyda.Rows[i]["totalPriceKharid"].ToString());
                    grid1["averageKharidPrice", i].Tag = dtPeyda.Rows[i]["averageKharidPrice"].ToString();
                    grid1["averageKharidPrice", i].Value = Public.Class1.money(dtPeyda.Rows[i]["averageKharidPrice"].ToString());
                    grid1["totalKharidAverage", i].Tag = dtPeyda.Rows[i]["totalKaridAverage"].ToString();
                    grid1["totalKharidAverage", i].Value = Public.Class1.money(dtPeyda.Rows[i]["totalKaridAverage"].ToString());

                    grid1["lastPriceForoosh", i].Tag = dtPeyda.Rows[i]["lastPriceForoosh"].ToString();
                    grid1["lastPriceForoosh", i].Value = Public.Class1.money(dtPeyda.Rows[i]["lastPriceForoosh"].ToString());

                    grid1["mojoodiNow", i].Tag = dtPeyda.Rows[i]["mojoodiNow"].ToString();
                    grid1["mojoodiNow", i].Value = Public.Class1.money(dtPeyda.Rows[i]["mojoodiNow"].ToString());

                    grid1["mojoodiToReport", i].Tag = dtPeyda.Rows[i]["mojoodiToReport"].ToString();
                    grid1["mojoodiToReport", i].Value = Public.Class1.money(dtPeyda.Rows[i]["mojoodiToReport"].ToString());
                    grid1["soodLastKF", i].Tag = dtPeyda.Rows[i]["soodLastKF"].ToString();
                    // The profit column is already formatted text, so Tag and Value hold the same
                    // string.
                    grid1["soodLastKF", i].Value = dtPeyda.Rows[i]["soodLastKF"].ToString();
                    grid1["lastMinForooshTime", i].Value = dtPeyda.Rows[i]["lastMinForooshTime"].ToString();



                    // A zero inquiry price means GetLastEstelam found none, so the cell shows a
                    // plain "0" and the profit-against-inquiry text is replaced by "0".
                    if (dtPeyda.Rows[i]["lastEstelam"].ToString() != "0")
                    {
                        grid1["lastEstelam", i].Tag = dtPeyda.Rows[i]["lastEstelam"].ToString();
                        grid1["lastEstelam", i].Value = Public.Class1.money(dtPeyda.Rows[i]["lastEstelam"].ToString());
                        grid1["lastEstelamSZ", i].Value = dtPeyda.Rows[i]["lastEstelamSZ"].ToString();
                    }
                    else {
                        grid1["lastEstelam", i].Tag = "0";
                        grid1["lastEstelam", i].Value = "0";
                        grid1["lastEstelamSZ", i].Value = "0";
                    }
                    if (dtPeyda.Rows[i]["lastEstelamMinPrice"].ToString() != "0")
                    {
                        grid1["lastEstelamMinPrice", i].Tag = dtPeyda.Rows[i]["lastEstelamMinPrice"].ToString();
                        grid1["lastEstelamMinPrice", i].Value = Public.Class1.money(dtPeyda.Rows[i]["lastEstelamMinPrice"].ToString());
                        grid1["lastEstelamMinPriceSZ", i].Value = dtPeyda.Rows[i]["lastEstelamMinPriceSZ"].ToString();
                    }
                    else {
                        grid1["lastEstelamMinPrice", i].Tag = "0";
                        grid1["lastEstelamMinPrice", i].Value = "0";
                        grid1["lastEstelamMinPriceSZ", i].Value = "0";
                    }
                    grid1["lastEstelamdate", i].Value = dtPeyda.Rows[i]["lastEstelamDate"].ToString();

                    // A row turns light green when either inquiry price is non-zero and below the
                    // last purchase price; && binds tighter than ||, so each comparison is paired
                    // with its own non-zero check. Last purchase 100 with a lowest quote of 90
                    // marks the row.
                    if( (Convert.ToDouble(dtPeyda.Rows[i]["lastEstelamMinPrice"])) < Convert.ToDouble(dtPeyda.Rows[i]["lastKharidPrice"]) && Convert.ToDouble(dtPeyda.Rows[i]["lastEstelamMinPrice"]) != 0 ||
                          Convert.ToDouble(dtPeyda.Rows[i]["lastEstelam"]) < Convert.ToDouble(dtPeyda.Rows[i]["lastKharidPrice"]) && Convert.ToDouble(dtPeyda.Rows[i]["lastEstelam"]) != 0)
                        grid1.Rows[i].DefaultCellStyle.BackColor = Color.LightGreen;
                }

                progressBar1.Visible = false;

            }

            catch (Exception exx)
            {
                // After the error text, the zero-based index of the product in dtKala that was
                // being processed is shown.
                MessageBox.Show(exx.Message);
                MessageBox.Show(currentRow.ToString());
            }
        }


        /// <summary>
        /// Looks up the latest price inquiry on or before date2 for one product and returns the
        /// manager's price, the inquiry date and the lowest quoted price through out parameters;
        /// the return value is always 0, so callers use only the outs.
        /// </summary>
        private long GetLastEstelam(long productPK, out double lastPrice, out string lastdate,  out double lastMinPrice)
        {
            double lastEstelam = 0; string lastEstelamDate =string.Empty;
            double minPrice = 0;

            DataTable dtLastEstelam = new DataTable();
            // Being an aggregate, this returns one row even without matches, with a NULL maxdate.
            dtLastEstelam = Public.DBManagement.MainAction.PublicSelect("select max(date) as maxdate from dkheader inner join dkbody on dkheader.pk = dkbody.headerPK where dkbody.productPK = " + productPK + " and date <= '" + date2.Replace("'", "''") + "' and dkheader.fpCode = " + Public.PublicVars.fpCode);
            if (dtLastEstelam.Rows.Count > 0)
            {
                DataTable dtLastEstelamMaxTime = new DataTable();
                // Rows for inquiries on that date are grouped by time, body pk and header pk; the
                // first returned row supplies the body and header keys used next.
                dtLastEstelamMaxTime = Public.DBManagement.MainAction.PublicSelect("select max(time) as maxTime, dkbody.pk as bodyPK,dkheader.pk as headerPK from dkheader inner join dkbody on dkheader.pk = dkbody.headerPK where dkheader.date = '" + dtLastEstelam.Rows[0]["maxdate"] + "' and dkbody.productPK = " + productPK + " and dkheader.fpCode = " + Public.PublicVars.fpCode + " group by time,dkbody.pk,dkheader.pk");
                if (dtLastEstelamMaxTime.Rows.Count > 0)
                {
                    DataTable dtLastEstelamPrice = new DataTable();
                    dtLastEstelamPrice = Public.DBManagement.MainAction.PublicSelect("select * from dkbody where pk = " + dtLastEstelamMaxTime.Rows[0]["bodypk"] + " and dkbody.fpCode =  " + Public.PublicVars.fpCode + " and dkbody.productPK = " + productPK);
                    if (dtLastEstelamPrice.Rows.Count > 0)
                    {
                        // The manager's price is read only when the body row names a managerCol;
                        // otherwise lastEstelam stays 0.
                        if (dtLastEstelamPrice.Rows[0]["managerCol"].ToString() != String.Empty)
                        {
                            DataTable dtPrice = new DataTable();
                            dtPrice = Public.DBManagement.MainAction.PublicSelect("select * from DarkhastKharidCols where colPK = " +
                                dtLastEstelamPrice.Rows[0]["managerCol"] + " and productPK = " + productPK + " and sanadPK = " +
                                dtLastEstelamMaxTime.Rows[0]["headerPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                            lastEstelam = Convert.ToDouble(dtPrice.Rows[0]["price"]);
                        }
                        // The lowest price is taken over every column of the same inquiry header
                        // for this product, whether or not a manager column is set.
                        DataTable dtMinPrice = new DataTable();
                        dtMinPrice =
                            Public.DBManagement.MainAction.PublicSelect("select min(price) as minPrice from DarkhastKharidCols where  productPK = " +
                                                                        productPK + " and sanadPK = " + dtLastEstelamMaxTime.Rows[0]["headerPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                        if (dtMinPrice.Rows.Count > 0)
                        {
                            // min() over no rows yields NULL, which is mapped to 0 so callers
                            // treat it as "no quote".
                            if (dtMinPrice.Rows[0]["minPrice"] == DBNull.Value)
                            {
                                minPrice = 0;
                            }
                            else
                            minPrice = Convert.ToDouble(dtMinPrice.Rows[0]["minPrice"]);
                        }
                        else
                            minPrice = 0;
                    }
                }


                // Set even when the price lookups found nothing; with no inquiry at all the NULL
                // maxdate converts to an empty string.
                lastEstelamDate = dtLastEstelam.Rows[0]["maxDate"].ToString();
            }

            lastPrice = lastEstelam;
            lastdate = lastEstelamDate;
            lastMinPrice = minPrice;
            return 0;
        }
        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Running here rather than in Load lets the window and date labels appear before the
        /// per-product queries start; they still run on the UI thread.
        /// </summary>
        private void ForooshReport_Shown(object sender, EventArgs e)
        {
            GetInfo();
        }

        /// <summary>
        /// toolStripButton3 is a drop-down; printing runs from its two menu items, not from this
        /// click.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Filters grid rows by serial or name using the search text; an empty box makes every row
        /// visible again.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (textBox1.Text == string.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                try
                {
                    // When the last typed character is the Persian yeh, every yeh in the text is
                    // swapped for the Arabic form so that matching uses that form.
                    if (textBox1.Text.Substring(textBox1.Text.Length - 1, 1) == "ی")
                    {
                        // Assigning Text raises TextChanged again; the second pass no longer ends
                        // with the Persian yeh and goes straight to filtering.
                        textBox1.Text = textBox1.Text.Replace("ی", "ي");
                        // Moves the caret back to the end after the text was replaced.
                        textBox1.Select(textBox1.Text.Length, 1);
                    }
                }
                catch
                { }
                for (int i = 0; i < grid1.Rows.Count; i++)
                {

                    // Contains is an ordinal, case-sensitive match against the trimmed search
                    // text, checked in both the serial and name cells.
                    if (grid1["serial", i].Value.ToString().Contains(textBox1.Text.Trim()) || grid1["name", i].Value.ToString().Contains(textBox1.Text.Trim()))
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

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Export is left entirely to the shared helper, which receives the grid as it stands.
            Public.Class1.ExportToExcel(grid1);
        }

        private void grid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GotoNextLevel();
        }

        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the same product card as a double-click.
            if (e.KeyCode == Keys.Return)
            {
                GotoNextLevel();
            }
        }

        private void باستونسودToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintA4("withSood");
        }

        private void بدونستونسودToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintA4("noSood");
        }

        private void ForooshReport_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so every key pressed on this form reaches here first
            // and its code is passed to the main form's hot-key handler.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
        }

    }
}
