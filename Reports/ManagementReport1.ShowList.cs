/*
 * Loads a report query into the grid and fills summary total labels, in either a detailed per-line
 * mode or a grouped per-document mode chosen by two radio buttons. The button handler gets its SQL
 * from CreateListQuery and runs it through MainAction.PublicSelect. It then adds one grid row per
 * result row, so grid row j always mirrors data row j. Each row gets translated type labels and
 * colour flags, and the handler adds the row's amounts into local accumulators. When the form is
 * activated, column visibility is restored from the colsVisible table for the current user and
 * fpCode. Two helpers turn pairs of check boxes into a product-type filter for a combo box and
 * reload its list.
 */
using System;
using System.Data;
using DevComponents.DotNetBar;
using Public.DBManagement;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using Public;


namespace Reports
{
    public partial class ManagementReport1 : Form
    {
        /// <summary>
        /// Rebuilds the whole report on each click. Rows are read by index, with no grouping done
        /// here: the query from CreateListQuery already decides whether a row is one document line
        /// or one whole document. The radio buttons only decide which columns are filled and which
        /// totals are summed. Any exception during the run ends the report at that point and is
        /// shown in a message box.
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {

            // Holds the index of the row being processed so the catch block can report it. It
            // stays 0 if the failure happens before the loop starts.
            int i = 0;
            try
            {
                // Clearing first stops repeated clicks from appending a second copy of the rows.
                grid1.Rows.Clear();
                string strListQuery = CreateListQuery();
                // Accumulators for the summary labels. d1 is the row discount (detailed mode
                // only), d2 is totalPrice1, d3 totalPrice2, d4 afPrice, d5 totalPrice3, d6
                // totalPrice25, d7 quantity, d8 hazineh and d9 the document discount from the
                // takhfifTotal Tag (grouped mode only). A total that the active mode does not add
                // to is shown as 0.
                double d1 = 0;
                double d2 = 0;
                double d3 = 0;
                double d4 = 0;
                double d5 = 0;
                double d6 = 0;
                double d7 = 0;
                double d8 = 0;
                double d9 = 0;
                DataTable dt = new DataTable();
                // The empty table created above is replaced by the query result.
                dt = MainAction.PublicSelect(strListQuery);
                // With no result rows the loop is skipped, and the labels below show zero totals.
                if (dt.Rows.Count >0)
                {
                    progressBar1.Visible = true;
                    // Value runs from 0 to Count-1 in the loop, so the bar stops one step short of
                    // Maximum before it is hidden.
                    progressBar1.Maximum = dt.Rows.Count;
                    // All rows are created up front. That is why the loop can address cells by the
                    // data row index j instead of adding a row each time.
                    grid1.Rows.Add(dt.Rows.Count);
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        // Copies the loop index for the error message in the catch block.
                        i = j;
                        progressBar1.Value = j;

                        //detailed mode
                        if (radioButton5.Checked)
                        {
                            // Detailed mode. factorType codes are compared as exact strings, and a
                            // code that matches none of the branches leaves the cell as the new
                            // row created it.
                            if (dt.Rows[j]["factorType"].ToString() == "kharid")
                            {
                                grid1["factorType", j].Value = "خرید";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "foroosh")
                            {
                                grid1["factorType", j].Value = "فروش";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "bforoosh")
                            {
                                grid1["factorType", j].Value = "برگشت از فروش";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "bkharid")
                            {
                                grid1["factorType", j].Value = "برگشت از خرید";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "bkhadamatcarfix")
                            {
                                grid1["factorType", j].Value = "برگشت از خدمات تعمیرگاه";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "pamani")
                            {
                                grid1["factorType", j].Value = "پرداخت امانی";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "damani")
                            {
                                grid1["factorType", j].Value = "دریافت امانی";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "carfix")
                            {
                                grid1["factorType", j].Value = "فروش تعمیرگاه خودرو";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "pishfactorforoosh")
                            {
                                grid1["factorType", j].Value = "پیش فاکتور فروش";
                            }
                            //********************************************************

                            //factorPK
                            grid1["factorPK", j].Value = dt.Rows[j]["factorPK"];

                            //کد سند
                            grid1["factorCode", j].Value = dt.Rows[j]["factorCode"];

                            //تاریخ سند
                            grid1["factordate", j].Value = dt.Rows[j]["factorDate"];

                            //شرح سند
                            grid1["factorDescription", j].Value = dt.Rows[j]["factorDescription"];

                            //********************************************************

                            if (dt.Rows[j]["hahoType"] == (object)string.Empty)
                            {
                                grid1["customerType", j].Value = "";
                            }
                            //نوع شخص طرف حساب
                            if (dt.Rows[j]["hahoType"].ToString() == "haqiqi")
                            {
                                // hahoType is mapped to one of two labels. Any other value leaves
                                // customerType unchanged.
                                grid1["customerType", j].Value = "حقیقی";
                            }
                            else if (dt.Rows[j]["hahoType"].ToString() == "hoquqi")
                            {
                                grid1["customerType", j].Value = "حقوقی";
                            }
                            //********************************************************

                            //نام طرف حساب
                            grid1["customerName", j].Value = (dt.Rows[j]["haName"].ToString() + " " + dt.Rows[j]["haFamily"].ToString() + " " + dt.Rows[j]["hoName"].ToString()).Trim();

                            // contactPK is stored as text. The name above joins haName, haFamily
                            // and hoName with spaces and trims the ends, so "Ali", "", "" gives
                            // "Ali".
                            grid1["customerPK", j].Value = dt.Rows[j]["contactPK"].ToString();
                            //********************************************************

                            grid1["productPK", j].Value = dt.Rows[j]["productPK"];
                            //کد و نام کالا
                            if (dt.Rows[j]["productCode"] == DBNull.Value)
                            {
                                // A missing productCode (DBNull) blanks both Tag and Value, so
                                // later code that reads the Tag gets an empty string rather than
                                // DBNull.
                                grid1["product", j].Tag = "";
                                grid1["product", j].Value = "";
                            }
                            else
                            {
                                // The Tag keeps the product code and the Value shows the name. A
                                // non-empty serial is appended after " | ", so name "Oil" with
                                // serial "77" shows "Oil | 77".
                                grid1["product", j].Tag = dt.Rows[j]["productCode"];
                                if (dt.Rows[j]["serialNo"].ToString() == string.Empty)
                                {
                                    grid1["product", j].Value = dt.Rows[j]["productName"];
                                }
                                else
                                {
                                    grid1["product", j].Value = dt.Rows[j]["productName"].ToString() + " | " + dt.Rows[j]["serialNo"].ToString();
                                }
                                //********************************************************
                            }
                            //کد و نام انبار
                            if (dt.Rows[j]["depoCode"] == DBNull.Value)
                            {
                                // With no depot, the name and Tag are blank and depoPK is set to 0
                                // instead of DBNull.
                                grid1["depo", j].Tag = "";
                                grid1["depo", j].Value = "";
                                grid1["depoPK", j].Value = 0;
                            }
                            else
                            {
                                grid1["depo", j].Tag = dt.Rows[j]["depoCode"];
                                grid1["depo", j].Value = dt.Rows[j]["depoName"];
                                grid1["depoPK", j].Value = dt.Rows[j]["depoPK"];
                            }
                            //********************************************************

                            //نام شهر
                            if (dt.Rows[j]["cityName"] == DBNull.Value)
                                grid1["city", j].Value = "";
                            else
                                grid1["city", j].Value = dt.Rows[j]["cityName"];

                            //کد پیگیری
                            if (dt.Rows[j]["contactCode"] == DBNull.Value)
                            {
                                // A null contactCode is shown as an empty string instead of
                                // DBNull.
                                grid1["customerCode", j].Value = "";
                            }
                            else
                            {
                                grid1["customerCode", j].Value = dt.Rows[j]["contactCode"];
                            }
                            //********************************************************

                            //تعداد بسته
                            grid1["bigUnitQuantity", j].Value = dt.Rows[j]["bigUnitQuantity"];

                            //تعداد دانه
                            grid1["littleUnitQuantity", j].Value = dt.Rows[j]["littleUnitQuantity"];
                            //********************************************************

                            //مقدار  
                            grid1["Quantity", j].Value = dt.Rows[j]["Quantity"];

                            //فی
                            grid1["uniqPrice", j].Value = dt.Rows[j]["uniqPrice"];

                            //جمع فی*تعداد  
                            grid1["totalPrice1", j].Value = dt.Rows[j]["totalPrice1"];
                            if (!(Convert.ToDouble(dt.Rows[j]["Quantity"]) * Convert.ToDouble(dt.Rows[j]["uniqPrice"]) == Convert.ToDouble(dt.Rows[j]["totalPrice1"])))
                            {
                                grid1["totalPrice1", j].Style.BackColor = Color.Red;
                            }
                            //********************************************************

                            //تخفیف
                            if (dt.Rows[j]["takhfifType"].ToString() == "2")
                                grid1["takhfif", j].Value = Convert.ToDouble(dt.Rows[j]["takhfifPrice"]) * Convert.ToDouble(dt.Rows[j]["totalPrice1"]) / 100;
                            else
                                grid1["takhfif", j].Value = dt.Rows[j]["takhfifPrice"];
                            //********************************************************

                            //جمع تخفیف
                            if (dt.Rows[j]["takhfifTypeAll"].ToString() == "2")
                            {
                                // The row discount set just before this treats takhfifType "2" as
                                // a percentage of totalPrice1 (10 on 3000 gives 300) and any other
                                // type as a plain amount. For the document discount, type "2" is
                                // shown as the raw number followed by " %", in both Tag and Value.
                                grid1["takhfifTotal", j].Tag = dt.Rows[j]["takhfifPriceAll"].ToString() + " %";
                                grid1["takhfifTotal", j].Value = dt.Rows[j]["takhfifPriceAll"].ToString() + " %";
                            }
                            else if (dt.Rows[j]["takhfifTypeAll"].ToString() == "1")
                            {
                                // For type "1" the Tag keeps the raw amount and the Value shows it
                                // formatted by Class1.money. Any other type leaves the cell empty
                                // until the fallback further down.
                                grid1["takhfifTotal", j].Tag = dt.Rows[j]["takhfifPriceAll"];
                                grid1["takhfifTotal", j].Value = Class1.money(dt.Rows[j]["takhfifPriceAll"].ToString());
                            }
                            //********************************************************

                            //جمع-تخفیف
                            grid1["totalPrice2", j].Value = dt.Rows[j]["totalPrice2"];
                            //تخفیف محاسبه نشده از فاکتور
                            if (!(Convert.ToDouble(dt.Rows[j]["totalPrice1"]) - Convert.ToDouble(grid1["takhfif", j].Value) == Convert.ToDouble(dt.Rows[j]["totalPrice2"])))
                            {
                                // Marks totalPrice2 red when totalPrice1 minus the row discount
                                // computed above differs from the stored totalPrice2. For example,
                                // 3000 − 300 = 2700 matches a stored 2700.
                                grid1["totalPrice2", j].Style.BackColor = Color.Red;
                            }
                            //********************************************************

                            //جمع عوارض 
                            grid1["af", j].Value = dt.Rows[j]["afPrice"];

                            // Fallback for a takhfifTypeAll that is neither "1" nor "2": the raw
                            // value is shown unformatted.
                            if (grid1["takhfifTotal", j].Value == null)
                                grid1["takhfifTotal", j].Value = dt.Rows[j]["takhfifPriceAll"];

                            //جمع هزینه                        
                            grid1["hazineh", j].Value = dt.Rows[j]["hazineh"];

                            //جمع کل
                            grid1["totalPrice25", j].Value = dt.Rows[j]["totalPrice25"];

                            //قیمت نهایی 
                            grid1["totalPrice3", j].Value = dt.Rows[j]["totalPrice3"];

                            //فی
                            grid1["uniqPriceArzi", j].Value = dt.Rows[j]["uniqPriceArzi"];

                            //ارز
                            grid1["arzPrice", j].Value = dt.Rows[j]["arzPrice"];

                            //کد کالا
                            grid1["productCode", j].Value = dt.Rows[j]["productCode"];

                            //شماره شاسی
                            if (dt.Rows[j]["shasiNo"] == DBNull.Value)
                                grid1["shasiNo", j].Value = "";
                            else
                                grid1["shasiNo", j].Value = dt.Rows[j]["shasiNo"];

                            //پلاک خودرو
                            grid1["pelak", j].Value = (dt.Rows[j]["pelakIran"].ToString() + " " + dt.Rows[j]["pelakSayer"].ToString()).Trim();

                            // A missing model name is shown as an empty string.
                            if (dt.Rows[j]["modelName"] == DBNull.Value)
                                grid1["model", j].Value = "";
                            else
                                grid1["model", j].Value = dt.Rows[j]["modelName"];


                            d1 += Convert.ToDouble(grid1["takhfif", j].Value.ToString().Replace(",", ""));
                            d4 += Convert.ToDouble(dt.Rows[j]["afPrice"]);
                            d2 += Convert.ToDouble(dt.Rows[j]["totalPrice1"]);
                            d3 += Convert.ToDouble(dt.Rows[j]["totalPrice2"]);
                            d5 += Convert.ToDouble(dt.Rows[j]["totalPrice3"]);
                            d6 += Convert.ToDouble(dt.Rows[j]["totalPrice25"]);
                            d8 += Convert.ToDouble(dt.Rows[j]["hazineh"]);
                            // DataTable column lookup by name falls back to a case-insensitive
                            // match, so "quantity" reads the same column as "Quantity".
                            d7 += Convert.ToDouble(dt.Rows[j]["quantity"]);
                        }
                        //**********************************************************************************************************
                        //grouping mode
                        if (radioButton4.Checked)
                        {
                            // Grouped mode, where each row stands for a whole document. If neither
                            // radio button is checked, the rows added above stay blank and every
                            // total remains 0.
                            if (dt.Rows[j]["factorType"].ToString() == "kharid")
                            {
                                grid1["factorType", j].Value = "خرید";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "foroosh")
                            {
                                grid1["factorType", j].Value = "فروش";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "bforoosh")
                            {
                                grid1["factorType", j].Value = "برگشت از فروش";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "bkharid")
                            {
                                grid1["factorType", j].Value = "برگشت از خرید";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "bkhadamatcarfix")
                            {
                                grid1["factorType", j].Value = "برگشت از خدمات تعمیرگاه";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "pamani")
                            {
                                grid1["factorType", j].Value = "پرداخت امانی";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "damani")
                            {
                                grid1["factorType", j].Value = "دریافت امانی";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "carfix")
                            {
                                grid1["factorType", j].Value = "فروش تعمیرگاه خودرو";
                            }
                            else if (dt.Rows[j]["factorType"].ToString() == "pishfactorforoosh")
                            {
                                grid1["factorType", j].Value = "پیش فاکتور فروش";
                            }
                            //********************************************************

                            //factorPK
                            grid1["factorPK", j].Value = dt.Rows[j]["factorPK"];

                            //کد سند
                            grid1["factorCode", j].Value = dt.Rows[j]["factorCode"];

                            //تاریخ سند
                            grid1["factordate", j].Value = dt.Rows[j]["factorDate"];

                            //شرح سند
                            grid1["factorDescription", j].Value = dt.Rows[j]["factorDescription"];

                            //********************************************************

                            grid1["customerPK", j].Value = dt.Rows[j]["contactPK"].ToString();

                            // In this mode customerPK is filled before the customer type and name,
                            // but the order has no effect because each cell is written separately.
                            if (dt.Rows[j]["hahoType"] == (object)string.Empty)
                            {
                                grid1["customerType", j].Value = "";
                            }
                            //نوع شخص طرف حساب
                            if (dt.Rows[j]["hahoType"].ToString() == "haqiqi")
                            {
                                grid1["customerType", j].Value = "حقیقی";
                            }
                            else if (dt.Rows[j]["hahoType"].ToString() == "hoquqi")
                            {
                                grid1["customerType", j].Value = "حقوقی";
                            }
                            //********************************************************

                            //نام طرف حساب
                            grid1["customerName", j].Value = (dt.Rows[j]["haName"].ToString() + " " + dt.Rows[j]["haFamily"].ToString() + " " + dt.Rows[j]["hoName"].ToString()).Trim();
                            //********************************************************

                            //نام شهر
                            if (dt.Rows[j]["cityName"] == DBNull.Value)
                                grid1["city", j].Value = "";
                            else
                                grid1["city", j].Value = dt.Rows[j]["cityName"];

                            //کد پیگیری
                            if (dt.Rows[j]["contactCode"] == DBNull.Value)
                            {
                                grid1["customerCode", j].Value = "";
                            }
                            else
                            {
                                grid1["customerCode", j].Value = dt.Rows[j]["contactCode"];
                            }
                            //********************************************************

                            if (dt.Rows[j]["takhfifTypeAll"].ToString() == "2")
                            {
                                // When takhfifTypeAll is "2", the document discount is a
                                // percentage of totalPrice3: 5 on 20000 gives 1000. The Tag keeps
                                // that number for the settlement check and the d9 total, and the
                                // Value shows it formatted.
                                grid1["takhfifTotal", j].Tag = Convert.ToDouble(dt.Rows[j]["takhfifPriceAll"]) * Convert.ToDouble(dt.Rows[j]["totalPrice3"]) / 100;
                                grid1["takhfifTotal", j].Value = Class1.money(Convert.ToString(Convert.ToDouble(dt.Rows[j]["takhfifPriceAll"]) * Convert.ToDouble(dt.Rows[j]["totalPrice3"]) / 100));
                            }
                            else
                            {
                                grid1["takhfifTotal", j].Tag = dt.Rows[j]["takhfifPriceAll"].ToString();
                                grid1["takhfifTotal", j].Value = Class1.money(dt.Rows[j]["takhfifPriceAll"].ToString());
                            }

                            //**********************************

                            grid1["product", j].Value = "";
                            //کدو نام انبار
                            grid1["depo", j].Value = "";
                            // The per-line columns (product, depot, unit counts, unit price, row
                            // discount) are blanked or zeroed because they have no single value
                            // for a whole document.
                            grid1["depoPK", j].Value = 0;
                            //********************************************************

                            //تعداد بسته
                            grid1["bigunitQuantity", j].Value = 0;

                            //تعداد دانه
                            grid1["littleunitQuantity", j].Value = 0;
                            //********************************************************

                            //فی
                            grid1["uniqPrice", j].Value = 0;

                            //تخفیف
                            grid1["takhfif", j].Value = 0;

                            //مقدار  
                            grid1["Quantity", j].Value = dt.Rows[j]["Quantity"];

                            //جمع فی*تعداد  
                            grid1["totalPrice1", j].Value = dt.Rows[j]["totalPrice1"];

                            //جمع-تخفیف
                            grid1["totalPrice2", j].Value = dt.Rows[j]["totalPrice2"];

                            //جمع عوارض 
                            grid1["af", j].Value = dt.Rows[j]["afPrice"];

                            //جمع هزینه                        
                            grid1["hazineh", j].Value = dt.Rows[j]["hazineh"];

                            //جمع کل
                            grid1["totalPrice25", j].Value = dt.Rows[j]["totalPrice25"];

                            //قیمت نهایی 
                            grid1["totalPrice3", j].Value = dt.Rows[j]["totalPrice3"];

                            //جمع هزینه                        
                            grid1["hazinehTotal", j].Value = Class1.money(dt.Rows[j]["hazinehPrice"].ToString());
                            // The Value shows the formatted hazinehPrice, while the Tag keeps the
                            // raw value.
                            grid1["hazinehTotal", j].Tag = dt.Rows[j]["hazinehPrice"];

                            //تاریخ تسویه
                            grid1["tasviyehDate", j].Value = dt.Rows[j]["tasviyehDate"];
                            // Settlement colouring for the foroosh and bkharid types, which use
                            // the daryaft columns. It applies only when the related document key
                            // is neither "0" nor DBNull. ToString is called first because DBNull
                            // gives "", which is not "0", so the DBNull test is still needed. The
                            // cell turns green when naqd + asnad + bankPrice − takhfifPrice equals
                            // totalPrice3 − document discount + hazinehPrice, and orange
                            // otherwise. For example, 500 + 300 + 200 − 0 = 1000 equals 1100 − 100
                            // + 0.
                            if (dt.Rows[j]["factorType"].ToString() == "foroosh" || dt.Rows[j]["factorType"].ToString() == "bkharid")
                            {
                                if (dt.Rows[j]["daryaftrelatedFactorPK"].ToString() != "0" && dt.Rows[j]["daryaftrelatedFactorPK"] != DBNull.Value)
                                {
                                    if ((
                                     Convert.ToDouble(dt.Rows[j]["daryaftnaqd"]) +
                                     Convert.ToDouble(dt.Rows[j]["daryaftasnad"]) +
                                     Convert.ToDouble(dt.Rows[j]["daryaftbankPrice"]) -
                                     Convert.ToDouble(dt.Rows[j]["daryafttakhfifPrice"])
                                     )
                                     ==
                                     (
                                     Convert.ToDouble(dt.Rows[j]["totalPrice3"]) -
                                     Convert.ToDouble(grid1["takhfifTotal", j].Tag) +
                                     Convert.ToDouble(dt.Rows[j]["hazinehPrice"])
                                     )
                                     )
                                        grid1["tasviyehDate", j].Style.BackColor = Color.Green;
                                    else
                                        grid1["tasviyehDate", j].Style.BackColor = Color.Orange;
                                }
                            }
                            // The same check for the kharid and bforoosh types, using the pardakht
                            // columns. Those include two asnad amounts in the paid sum.
                            if (dt.Rows[j]["factorType"].ToString() == "kharid" || dt.Rows[j]["factorType"].ToString() == "bforoosh")
                            {
                                if (dt.Rows[j]["pardakhtrelatedFactorPK"].ToString() != "0" && dt.Rows[j]["pardakhtrelatedFactorPK"] != DBNull.Value)
                                {
                                    if ((
                                    Convert.ToDouble(dt.Rows[j]["pardakhtnaqd"]) +
                                    Convert.ToDouble(dt.Rows[j]["pardakhtasnad1"]) +
                                    Convert.ToDouble(dt.Rows[j]["pardakhtasnad2"]) +
                                    Convert.ToDouble(dt.Rows[j]["pardakhtbankPrice"]) -
                                    Convert.ToDouble(dt.Rows[j]["pardakhttakhfifPrice"])
                                    )
                                    ==
                                    (
                                    Convert.ToDouble(dt.Rows[j]["totalPrice3"]) -
                                    Convert.ToDouble(grid1["takhfifTotal", j].Tag) +
                                    Convert.ToDouble(dt.Rows[j]["hazinehPrice"])
                                    )
                                    )
                                        grid1["tasviyehDate", j].Style.BackColor = Color.Green;
                                    else
                                        grid1["tasviyehDate", j].Style.BackColor = Color.Orange;
                                }
                            }
                            //********************************************************

                            //شماره شاسی
                            if (dt.Rows[j]["shasiNo"] == DBNull.Value)
                                grid1["shasiNo", j].Value = "";
                            else
                                grid1["shasiNo", j].Value = dt.Rows[j]["shasiNo"];

                            //پلاک خودرو
                            grid1["pelak", j].Value = (dt.Rows[j]["pelakIran"].ToString() + " " + dt.Rows[j]["pelakSayer"].ToString()).Trim();

                            // A missing model name is shown as an empty string, as in detailed
                            // mode.
                            if (dt.Rows[j]["modelName"] == DBNull.Value)
                                grid1["model", j].Value = "";
                            else
                                grid1["model", j].Value = dt.Rows[j]["modelName"];


                            // afPrice is converted to a whole number before it is added, so in
                            // this mode the af total carries no fractional part.
                            d4 += Convert.ToInt64(dt.Rows[j]["afPrice"]);
                            d2 += Convert.ToDouble(dt.Rows[j]["totalPrice1"]);
                            d3 += Convert.ToDouble(dt.Rows[j]["totalPrice2"]);
                            d5 += Convert.ToDouble(dt.Rows[j]["totalPrice3"]);
                            d6 += Convert.ToDouble(dt.Rows[j]["totalPrice25"]);
                            // Sums the numeric discount from the Tag. d1 is not used in grouped
                            // mode, so the row-discount label shows 0 in this mode.
                            d9 += Convert.ToDouble(grid1["takhfifTotal", j].Tag);
                            d8 += Convert.ToDouble(dt.Rows[j]["hazineh"]);
                            d7 += Convert.ToDouble(dt.Rows[j]["quantity"]);
                        }
                    }
                }
                // Shows the grid row count and the accumulated totals, each formatted with
                // Class1.money.
                label32.Text = grid1.Rows.Count.ToString();
                totalTotalPrice1Lbl.Text = Class1.money(d2.ToString());
                totalTotalPrice2Lbl.Text = Class1.money(d3.ToString());
                totalTotalPrice3Lbl.Text = Class1.money(d6.ToString());
                totalFinalPriceLbl.Text = Class1.money(d5.ToString());
                afLbl.Text = Class1.money(d4.ToString());
                totalQuantityLbl.Text = Class1.money(d7.ToString());
                totalTakhfifRowLbl.Text = Class1.money(d1.ToString());
                totalHazinehRowLbl.Text = Class1.money(d8.ToString());
                totalTakhfifbuttonLbl.Text = Class1.money(d9.ToString());

                // Reached only when no exception occurs. The catch block below does not touch the
                // progress bar.
                progressBar1.Visible = false;
                dt.Dispose();
            }
            catch (Exception ex)
            {
                // Shows the exception text followed by the index of the data row being processed
                // when it failed.
                MessageBox.Show(ex.Message + Environment.NewLine + i.ToString());
            }
        }

        /// <summary>
        /// Runs every time the form becomes active, so changes saved elsewhere to colsVisible take
        /// effect on return. The lookup uses the current userPK, the source key 'kfreport1' and
        /// fpCode. If no rows come back, column visibility is left as it is.
        /// </summary>
        private void ManagementReport1_Activated(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from colsVisible where userPK = " + PublicVars.userPK + " and source = 'kfreport1' and fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count > 0)
            {
                // When settings exist, every column is hidden first. Only the columns listed in
                // colName are shown again.
                for (int i = 0; i < grid1.Columns.Count; i++)
                {
                    grid1.Columns[i].Visible = false;
                }
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    for (int k = 0; k < grid1.Columns.Count; k++)
                    {
                        // Names are matched case-insensitively. A colName with no matching grid
                        // column is ignored, and the inner loop stops at the first column that
                        // matches.
                        if (dt.Rows[j]["colName"].ToString().ToLower() == grid1.Columns[k].Name.ToLower())
                        {
                            grid1.Columns[k].Visible = true;
                            break;
                        }
                    }
                }
            }
            dt.Dispose();
        }


        /// <summary>
        /// Maps the two check boxes to a product-type filter for comboBoxPublic3. Only checkBox4
        /// gives "product", only checkBox5 gives "khadamat", and both or neither give "all". The
        /// four conditions exclude each other, so exactly one branch runs before the list is
        /// reloaded with startLoadInfo("products").
        /// </summary>
        private void SetProductType()
        {            
            if (checkBox4.Checked == true && checkBox5.Checked == false)
            {
                comboBoxPublic3.SetProductType("product");
            }
            if (checkBox4.Checked == false && checkBox5.Checked == true)
            {
                comboBoxPublic3.SetProductType("khadamat");
            }
            if (checkBox4.Checked == true && checkBox5.Checked == true)
            {
                comboBoxPublic3.SetProductType("all");
            }            
            if (checkBox4.Checked == false && checkBox5.Checked == false)
            {
                comboBoxPublic3.SetProductType("all");
            }
            comboBoxPublic3.startLoadInfo("products");
        }

        /// <summary>
        /// Same mapping for comboBoxPublic20. Here checkBox17 plays the "product" role and
        /// checkBox16 the "khadamat" role; both or neither give "all", and the list is then
        /// reloaded.
        /// </summary>
        private void SetProductTypeVisitors()
        {
            if (checkBox17.Checked == true && checkBox16.Checked == false)
            {
                comboBoxPublic20.SetProductType("product");
            }
            if (checkBox17.Checked == false && checkBox16.Checked == true)
            {
                comboBoxPublic20.SetProductType("khadamat");
            }
            if (checkBox17.Checked == true && checkBox16.Checked == true)
            {
                comboBoxPublic20.SetProductType("all");
            }
            if (checkBox17.Checked == false && checkBox16.Checked == false)
            {
                comboBoxPublic20.SetProductType("all");
            }
            comboBoxPublic20.startLoadInfo("products");
            
        }

        /// <summary>
        /// Any change to checkBox4 reapplies the filter and reloads comboBoxPublic3's list.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {            
            SetProductType();
        }

        /// <summary>
        /// Any change to checkBox5 reapplies the filter and reloads comboBoxPublic3's list.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            SetProductType();
        }

    }
}
