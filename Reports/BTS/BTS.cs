/*
 * Builds a table of input and output movements for each product and depo from factor lines,
 * anbarToAnbar transfers and TolidDastoor records, then walks it in sorted order to fill running
 * quantities, running values and a moving average price. BTSCalc does the gathering and the
 * running sums. BTSCalcOrf calls it over a fixed wide date range, regroups the result by product
 * and date, and reorders rows within each product in several passes, recomputing the running
 * quantity with MandehGiri between passes. The reordering passes identify rows by a radif number
 * and move them with copy, RemoveAt and InsertAt, so radif must be set before any pass that calls
 * FindRadifIndex. The public flags and the static sortMode control what BTSCalc reads and how it
 * sorts; BTSCalc fills prodBuyPrice and reads it in the same call, and the amani totals keep
 * growing on the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Public.DBManagement;

namespace Reports.BTS
{
    /// <summary>
    /// Instance state: option flags read by BTSCalc, plus the buyPrice map and the amani totals
    /// that BTSCalc fills. The shown code never clears the map or the totals, so they carry over
    /// between calls on one instance.
    /// </summary>
    public class BTS
    {
        /// <summary>
        /// When true, kharid and bforoosh rows get only the first 10 characters of factorDate plus
        /// " 00:00:00" as their date. Under the date-based string sorts they then come before rows
        /// of the same day that keep a time. When false they keep the full factorDate.
        /// </summary>
        public bool isSameDateSort = true;
        /// <summary>
        /// When false, the anbarToAnbar and TolidDastoor queries get an OR list of (product, depo)
        /// pairs built from productsList; when true they read every row of the fpCode. Factor lines
        /// are matched against productsList in memory either way.
        /// </summary>
        public bool allProductsAndDepoesSelected = false;
        /// <summary>
        /// When false, BTSCalc adds no tolidin or tolidout rows.
        /// </summary>
        public bool calcTolid = true;
        /// <summary>
        /// When false, resid, residcarfix, havaleh and havalehcarfix factor lines produce no rows.
        /// </summary>
        public bool calcRH = true;
        /// <summary>
        /// When false, BTSCalc adds no anbartoanbar rows in either direction.
        /// </summary>
        public bool calcAnbarToAnbar = true;
        /// <summary>
        /// buyPrice per product pk, filled from the products query in BTSCalc. It is read for resid
        /// rows whose running average price is still 0 at that point.
        /// </summary>
        private Dictionary<long, double> prodBuyPrice = new Dictionary<long, double>();


        public static double totalQuantity;
        public static double totalPrice;
        public static double outputQuantity;
        public static double mandehQuantity;

        /// <summary>
        /// Returns the BTSCalc rows for the products in productsList, regrouped by product and
        /// date. Rows are moved so that where the running quantity goes negative, a later input of
        /// the same product is pulled forward, and foroosh/carfix rows sit after a kharid or
        /// avaledore row chosen by quantity or price. foroosh, bkharid and carfix rows also get an
        /// sz value. Each pass has its own try, so an exception shows a message box with the
        /// product code and row, and the next pass runs on the table as it stands.
        /// </summary>
        public DataTable BTSCalcOrf(DataTable productsList)
        {
            // Holds the productcode of the row being handled and is used only to build the error
            // messages.
            string code = "";
            // Used only at the end, to compute the sz column.
            Public.Class1 cls1 = new Public.Class1();
            // BTSCalc runs on a new instance, so it sees the default flag values from the field
            // initializers, not this instance's flags. Its prodBuyPrice and amani totals stay on
            // that new instance.
            BTS bts = new BTS();
            DataTable tbl = new DataTable();
            // Both fixed date strings are shorter than 12 characters, so BTSCalc appends start and
            // end times before querying. btsType "" makes BTSCalc look the type up in
            // productsList.
            tbl = bts.BTSCalc(productsList, "1300/01/01", "1450/01/01", Public.PublicVars.fpCode, "");

            // DefaultView.Sort only orders the view; ToTable copies the rows out in that order,
            // which the index-based passes below rely on. Grouping is by product only, so rows of
            // different depos for one product interleave by their date text.
            tbl.DefaultView.Sort = "product,date";
            tbl = tbl.DefaultView.ToTable();

            //مانده گیری
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                // Computes mandehQuantity once per product, at row 0 and at each row where the
                // product changes. This is needed because MandehGiri stops at the end of the group
                // it starts in.
                if (i == 0)
                {
                    tbl = MandehGiri(tbl, 0);
                }
                else if (Convert.ToInt64(tbl.Rows[i - 1]["product"]) != Convert.ToInt64(tbl.Rows[i]["product"]))
                {
                    tbl = MandehGiri(tbl, i);
                }
            }

            // Index of the first row of the product that contains row i. After a move, the running
            // quantity is recomputed from here.
            int finalIndex = 0;
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                if (i != 0)
                {
                    if (Convert.ToInt64(tbl.Rows[i - 1]["product"]) != Convert.ToInt64(tbl.Rows[i]["product"]))
                    {
                        finalIndex = i;//index مربوط به تغییر کالا
                    }
                }
                // A negative value means outputs so far exceed inputs. The next kharid, bforoosh,
                // tolidin or avaledore row of the same product is then pulled up to position i.
                if (Convert.ToDouble(tbl.Rows[i]["mandehQuantity"]) < 0)//اگر موند منفی شد
                {
                    // GetNexInput returns 0 when no such row exists before the product ends. Any
                    // row it finds lies after i, so 0 cannot be a real match here.
                    int inNextIndex = GetNexInput(tbl, i);
                    if (inNextIndex != 0)//اگر ورودی بعد ازالی این سطر وجود داشت
                    {
                        // Values are copied into a new row before RemoveAt. Because inNextIndex is
                        // greater than i, removing that row leaves position i unchanged for
                        // InsertAt. Example: balance -3 at row 5 and a kharid of 10 at row 8: row
                        // 8 moves to 5, the output shifts to 6, and after MandehGiri the output
                        // row reads 7.
                        DataRow row = tbl.NewRow();
                        row.ItemArray = tbl.Rows[inNextIndex].ItemArray;
                        tbl.Rows.RemoveAt(inNextIndex);
                        tbl.Rows.InsertAt(row, i);
                        // The loop then moves on to i + 1, where the row that was negative now
                        // sits, so that row is checked again with its new balance.
                        tbl = MandehGiri(tbl, finalIndex);//مانده گیری از آخرین کالا به بعد
                    }
                }
            }

            // radif is the identity FindRadifIndex searches for. Moved rows keep their radif
            // because ItemArray copies it, so positions can change while the buffers still find
            // each row.
            if (!tbl.Columns.Contains("radif"))
                tbl.Columns.Add("radif", typeof(Int64));
            // Numbers rows by their current position before the first matching pass. From here on,
            // buffer radif values point to rows, not to positions.
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                tbl.Rows[i]["radif"] = i;
            }


            // Scratch buffers holding quantity, uniqPrice and radif of candidate kharid/avaledore
            // rows and foroosh-side rows of the current product. All four passes reuse them and
            // empty them between groups. radif is read with Convert.ToInt16, so a table over 32767
            // rows makes that conversion throw and ends the pass in its catch.
            DataTable temp1KharidTbl = new DataTable();
            temp1KharidTbl.Columns.Add("quantity", typeof(double));
            temp1KharidTbl.Columns.Add("uniqPrice", typeof(double));
            temp1KharidTbl.Columns.Add("radif", typeof(int));

            DataTable temp1ForooshTbl = new DataTable();
            temp1ForooshTbl.Columns.Add("quantity", typeof(double));
            temp1ForooshTbl.Columns.Add("uniqPrice", typeof(double));
            temp1ForooshTbl.Columns.Add("radif", typeof(int));

            // Declared outside the try blocks so each catch can report the row index where its
            // pass stopped.
            int i2 = 0;
            try
            {
                // First pass: inside a run of at least two kharid/avaledore rows followed by
                // foroosh rows, pairs foroosh and kharid rows of equal quantity and moves each
                // paired foroosh row right after its kharid row. Pairing happens when the next
                // kharid/avaledore row arrives, and once more after the loop for the last run.
                for (i2 = 0; i2 < tbl.Rows.Count; i2++)
                {
                    code = tbl.Rows[i2]["productcode"].ToString();
                    if (i2 != 0)
                    {
                        // Buffers never span two products. A run still open when the product
                        // changes is dropped without being paired.
                        if (Convert.ToInt64(tbl.Rows[i2 - 1]["product"]) != Convert.ToInt64(tbl.Rows[i2]["product"]))
                        {
                            temp1KharidTbl.Rows.Clear();
                            temp1ForooshTbl.Rows.Clear();
                        }
                    }
                    if (tbl.Rows[i2]["factorType"].ToString() == "kharid" || tbl.Rows[i2]["factorType"].ToString() == "avaledore")
                    {
                        // A non-empty foroosh buffer means a run has ended, so it is paired now,
                        // before this row starts a new kharid buffer.
                        if (temp1ForooshTbl.Rows.Count > 0)
                        {
                            // Both buffers are sorted by quantity, then uniqPrice, so the ir-th
                            // smallest kharid quantity is compared with the ir-th smallest foroosh
                            // quantity.
                            temp1KharidTbl.DefaultView.Sort = "quantity,uniqPrice";
                            temp1KharidTbl = temp1KharidTbl.DefaultView.ToTable();
                            temp1ForooshTbl.DefaultView.Sort = "quantity,uniqPrice";
                            temp1ForooshTbl = temp1ForooshTbl.DefaultView.ToTable();
                            for (int ir = 0; ir < temp1KharidTbl.Rows.Count; ir++)
                            {
                                // Pairing happens only when there are at least as many foroosh
                                // entries as kharid entries, which also keeps Rows[ir] of the
                                // foroosh buffer in range. Example: kharid quantities 5 and 3,
                                // foroosh quantities 3 and 5: sorted, both read 3, 5, so the
                                // foroosh 3 goes after the kharid 3 and the foroosh 5 after the
                                // kharid 5.
                                if (temp1ForooshTbl.Rows.Count >= temp1KharidTbl.Rows.Count)
                                {
                                    // Quantities are compared as the text of their double values,
                                    // so equal doubles print the same and match.
                                    if (temp1KharidTbl.Rows[ir]["quantity"].ToString() == temp1ForooshTbl.Rows[ir]["quantity"].ToString())
                                    {
                                        DataRow row = tbl.NewRow();
                                        // The foroosh row is found by radif, copied and removed.
                                        // Only then is the kharid row's position looked up, so the
                                        // insert index already reflects the removal.
                                        row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[ir]["radif"]))].ItemArray;
                                        tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[ir]["radif"])));
                                        tbl.Rows.InsertAt(row, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1KharidTbl.Rows[ir]["radif"]))) + 1);
                                    }
                                }
                            }
                            temp1ForooshTbl.Rows.Clear();
                            temp1KharidTbl.Rows.Clear();
                        }
                        // Every kharid/avaledore row joins the kharid buffer after any pending run
                        // has been paired, so the buffer holds the current run.
                        DataRow temp1KharidRow = temp1KharidTbl.NewRow();
                        temp1KharidRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                        temp1KharidRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                        temp1KharidRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                        temp1KharidTbl.Rows.Add(temp1KharidRow);
                    }
                    else
                    {
                        // A run with a single kharid/avaledore row is discarded at the first other
                        // row, and that row is not buffered. A lone kharid row therefore never
                        // takes part in pairing.
                        if (temp1KharidTbl.Rows.Count == 1)
                        {
                            temp1KharidTbl.Rows.Clear();
                        }
                        else
                        {
                            // Only foroosh rows are buffered in this pass; carfix and other types
                            // are passed over.
                            if (tbl.Rows[i2]["factorType"].ToString() == "foroosh")
                            {
                                DataRow temp1ForooshRow = temp1ForooshTbl.NewRow();
                                temp1ForooshRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                                temp1ForooshRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                                temp1ForooshRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                                temp1ForooshTbl.Rows.Add(temp1ForooshRow);
                            }
                        }
                    }
                }
                // Pairs the run still open at the end of the table. An empty foroosh buffer fails
                // the inner count test, so no move happens then.
                if (temp1KharidTbl.Rows.Count > 0)
                {
                    temp1KharidTbl.DefaultView.Sort = "quantity,uniqPrice";
                    temp1KharidTbl = temp1KharidTbl.DefaultView.ToTable();
                    temp1ForooshTbl.DefaultView.Sort = "quantity,uniqPrice";
                    temp1ForooshTbl = temp1ForooshTbl.DefaultView.ToTable();
                    for (int ir = 0; ir < temp1KharidTbl.Rows.Count; ir++)
                    {
                        if (temp1ForooshTbl.Rows.Count >= temp1KharidTbl.Rows.Count)
                        {
                            if (temp1KharidTbl.Rows[ir]["quantity"].ToString() == temp1ForooshTbl.Rows[ir]["quantity"].ToString())
                            {
                                DataRow row = tbl.NewRow();
                                row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[ir]["radif"]))].ItemArray;
                                tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[ir]["radif"])));
                                tbl.Rows.InsertAt(row, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1KharidTbl.Rows[ir]["radif"]))) + 1);
                            }
                        }
                    }
                    temp1ForooshTbl.Rows.Clear();
                    temp1KharidTbl.Rows.Clear();
                }
            }
            catch (Exception ex)
            {
                // Shows the error and carries on. Rows moved before the exception stay where they
                // are.
                System.Windows.Forms.MessageBox.Show(ex.Message + " | product code : " + code + " | line : " + i2);
            }
            //مانده گیری
            tbl = MandehGiri(tbl, 0);


            // The MandehGiri call just before this refreshes mandehQuantity only for the first
            // product's rows, because it stops at the first product change. radif is then
            // renumbered to current positions, and the later passes find rows by these new
            // numbers.
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                tbl.Rows[i]["radif"] = i;
            }
            // Buffers may still hold entries if the first pass stopped in its catch, so they are
            // emptied before the second pass.
            temp1ForooshTbl.Rows.Clear();
            temp1KharidTbl.Rows.Clear();
            try
            {
                // Second pass: for each product, keeps the most recent group of kharid/avaledore
                // rows together with the foroosh/carfix rows after the last of them. It hands both
                // to Eslah2Calc when the product changes.
                for (i2 = 0; i2 < tbl.Rows.Count; i2++)
                {
                    code = tbl.Rows[i2]["productcode"].ToString();
                    if (i2 != 0)
                    {
                        if (Convert.ToInt64(tbl.Rows[i2 - 1]["product"]) != Convert.ToInt64(tbl.Rows[i2]["product"]))
                        {
                            // Eslah2Calc needs entries on both sides. It changes tbl in place and
                            // returns it, so later index reads see the moved rows.
                            if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
                            {
                                tbl = Eslah2Calc(tbl, temp1ForooshTbl, temp1KharidTbl);
                            }
                            temp1KharidTbl.Rows.Clear();
                            temp1ForooshTbl.Rows.Clear();
                        }
                    }
                    if (tbl.Rows[i2]["factorType"].ToString() == "kharid" || tbl.Rows[i2]["factorType"].ToString() == "avaledore")
                    {
                        // A kharid/avaledore row right after a foroosh, carfix or bkharid row
                        // starts a new group and drops the previous one.
                        if (i2 != 0)
                        {
                            if (tbl.Rows[i2 - 1]["factorType"].ToString() == "foroosh" || tbl.Rows[i2 - 1]["factorType"].ToString() == "carfix" ||
                                tbl.Rows[i2 - 1]["factorType"].ToString() == "bkharid")
                            {
                                temp1KharidTbl.Rows.Clear();
                            }
                        }
                        DataRow temp1KharidRow = temp1KharidTbl.NewRow();
                        temp1KharidRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                        temp1KharidRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                        temp1KharidRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                        temp1KharidTbl.Rows.Add(temp1KharidRow);
                        // Clearing the foroosh buffer at every kharid/avaledore row leaves only
                        // the foroosh/carfix rows that come after the latest one.
                        temp1ForooshTbl.Rows.Clear();
                    }
                    else
                    {
                        // Same rule as the first pass: a lone kharid/avaledore row is dropped at
                        // the first other row.
                        if (temp1KharidTbl.Rows.Count == 1)
                        {
                            temp1KharidTbl.Rows.Clear();
                        }
                        else
                        {
                            // Unlike the first pass, carfix rows are buffered alongside foroosh
                            // rows.
                            if (tbl.Rows[i2]["factorType"].ToString() == "foroosh" || tbl.Rows[i2]["factorType"].ToString() == "carfix")
                            {
                                DataRow temp1ForooshRow = temp1ForooshTbl.NewRow();
                                temp1ForooshRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                                temp1ForooshRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                                temp1ForooshRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                                temp1ForooshTbl.Rows.Add(temp1ForooshRow);
                            }
                        }
                    }
                }
                // The last product's buffers are handed over only when the first and last rows
                // share a product. After the product sort, that means the table holds a single
                // product.
                if (tbl.Rows.Count > 0)
                {
                    if (tbl.Rows[0]["product"].ToString() == tbl.Rows[tbl.Rows.Count - 1]["product"].ToString())
                    {
                        if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
                        {
                            tbl = Eslah2Calc(tbl, temp1ForooshTbl, temp1KharidTbl);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + " | product code : " + code + " | line : " + i2);
            }
            //مانده گیری
            tbl = MandehGiri(tbl, 0);

            // Third pass: collects every kharid/avaledore row and every foroosh/carfix row of a
            // product, with no run boundaries, and lets Eslah3Calc pair them. radif is not
            // renumbered first; the numbers set before the second pass still identify each row.
            temp1ForooshTbl.Rows.Clear();
            temp1KharidTbl.Rows.Clear();
            try
            {
                for (i2 = 0; i2 < tbl.Rows.Count; i2++)
                {
                    if (i2 != 0)
                    {
                        if (Convert.ToInt64(tbl.Rows[i2 - 1]["product"]) != Convert.ToInt64(tbl.Rows[i2]["product"]))
                        {
                            if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
                            {
                                tbl = Eslah3Calc(tbl, temp1ForooshTbl, temp1KharidTbl);
                            }
                            temp1KharidTbl.Rows.Clear();
                            temp1ForooshTbl.Rows.Clear();
                        }
                    }
                    if (tbl.Rows[i2]["factorType"].ToString() == "kharid" || tbl.Rows[i2]["factorType"].ToString() == "avaledore")
                    {
                        DataRow temp1KharidRow = temp1KharidTbl.NewRow();
                        temp1KharidRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                        temp1KharidRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                        temp1KharidRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                        temp1KharidTbl.Rows.Add(temp1KharidRow);
                    }
                    if (tbl.Rows[i2]["factorType"].ToString() == "foroosh" || tbl.Rows[i2]["factorType"].ToString() == "carfix")
                    {
                        DataRow temp1ForooshRow = temp1ForooshTbl.NewRow();
                        temp1ForooshRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                        temp1ForooshRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                        temp1ForooshRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                        temp1ForooshTbl.Rows.Add(temp1ForooshRow);
                    }
                }
                // As in the second pass, the trailing product is processed only when the whole
                // table is one product.
                if (tbl.Rows.Count > 0)
                {
                    if (tbl.Rows[0]["product"].ToString() == tbl.Rows[tbl.Rows.Count - 1]["product"].ToString())
                    {
                        if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
                        {
                            tbl = Eslah3Calc(tbl, temp1ForooshTbl, temp1KharidTbl);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + " | product code : " + code + " | line : " + i2);
            }

            //مانده گیری
            tbl = MandehGiri(tbl, 0);
            // Fourth pass: collects the same per-product lists as the third. Eslah4Calc then moves
            // foroosh/carfix rows priced below the nearest earlier kharid/avaledore price.
            temp1ForooshTbl.Rows.Clear();
            temp1KharidTbl.Rows.Clear();
            try
            {
                for (i2 = 0; i2 < tbl.Rows.Count; i2++)
                {
                    if (i2 != 0)
                    {
                        if (Convert.ToInt64(tbl.Rows[i2 - 1]["product"]) != Convert.ToInt64(tbl.Rows[i2]["product"]))
                        {
                            if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
                            {
                                tbl = Eslah4Calc(tbl, temp1ForooshTbl, temp1KharidTbl);
                            }
                            temp1KharidTbl.Rows.Clear();
                            temp1ForooshTbl.Rows.Clear();
                        }
                    }
                    if (tbl.Rows[i2]["factorType"].ToString() == "kharid" || tbl.Rows[i2]["factorType"].ToString() == "avaledore")
                    {
                        DataRow temp1KharidRow = temp1KharidTbl.NewRow();
                        temp1KharidRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                        temp1KharidRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                        temp1KharidRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                        temp1KharidTbl.Rows.Add(temp1KharidRow);
                    }
                    if (tbl.Rows[i2]["factorType"].ToString() == "foroosh" || tbl.Rows[i2]["factorType"].ToString() == "carfix")
                    {
                        DataRow temp1ForooshRow = temp1ForooshTbl.NewRow();
                        temp1ForooshRow["quantity"] = Convert.ToDouble(tbl.Rows[i2]["quantity"]);
                        temp1ForooshRow["uniqPrice"] = Convert.ToDouble(tbl.Rows[i2]["uniqPrice"]);
                        temp1ForooshRow["radif"] = Convert.ToInt16(tbl.Rows[i2]["radif"]);
                        temp1ForooshTbl.Rows.Add(temp1ForooshRow);
                    }
                }
                if (tbl.Rows.Count > 0)
                {
                    if (tbl.Rows[0]["product"].ToString() == tbl.Rows[tbl.Rows.Count - 1]["product"].ToString())
                    {
                        if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
                        {
                            tbl = Eslah4Calc(tbl, temp1ForooshTbl, temp1KharidTbl);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + " | product code : " + code + " | line : " + i2);
            }

            //مانده گیری
            tbl = MandehGiri(tbl, 0);


            // Runs the negative-balance reordering again, on the order left by the four passes.
            finalIndex = 0;
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                if (i != 0)
                {
                    if (Convert.ToInt64(tbl.Rows[i - 1]["product"]) != Convert.ToInt64(tbl.Rows[i]["product"]))
                    {
                        finalIndex = i;//index مربوط به تغییر کالا
                    }
                }
                if (Convert.ToDouble(tbl.Rows[i]["mandehQuantity"]) < 0)//اگر موند منفی شد
                {
                    int inNextIndex = GetNexInput(tbl, i);
                    if (inNextIndex != 0)//اگر ورودی بعد ازالی این سطر وجود داشت
                    {
                        DataRow row = tbl.NewRow();
                        row.ItemArray = tbl.Rows[inNextIndex].ItemArray;
                        tbl.Rows.RemoveAt(inNextIndex);
                        tbl.Rows.InsertAt(row, i);
                        tbl = MandehGiri(tbl, finalIndex);//مانده گیری از آخرین کالا به بعد
                    }
                }
            }
            //مانده گیری
            tbl = MandehGiri(tbl, 0);

            // sz is added as a double column only if absent. It is filled on foroosh, bkharid and
            // carfix rows with the value Public.Class1.SZCalcProductOrf computes from the table
            // and the row index; other rows keep DBNull.
            if (!tbl.Columns.Contains("sz"))
                tbl.Columns.Add("sz", typeof(double));

            for (i2 = 0; i2 < tbl.Rows.Count; i2++)
            {
                if (tbl.Rows[i2]["factorType"].ToString() == "foroosh" || tbl.Rows[i2]["factorType"].ToString() == "bkharid" || tbl.Rows[i2]["factorType"].ToString() == "carfix")
                {
                    tbl.Rows[i2]["sz"] = cls1.SZCalcProductOrf(tbl, i2);
                }
            }

            // mandehQuantity is computed per product with depos mixed, and radif holds the
            // numbering from before the second pass. The running columns are as BTSCalc filled
            // them, in its own order before the rows were moved.
            return tbl;
        }
        /// <summary>
        /// Moves each foroosh/carfix buffer entry after a kharid/avaledore row chosen by price.
        /// With kharid prices ordered high to low, a price between two neighbours goes after the
        /// cheaper one, a price above the top goes after the most expensive, and a price below both
        /// top prices goes after the cheapest. The sorted kharid list is a new local table, so the
        /// caller's buffer order is unchanged.
        /// </summary>
        private DataTable Eslah2Calc(DataTable tbl, DataTable temp1ForooshTbl, DataTable temp1KharidTbl)
        {
            if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
            {
                // ToTable returns a new table, so only the local variable sees the descending
                // order.
                temp1KharidTbl.DefaultView.Sort = "uniqPrice DESC";
                temp1KharidTbl = temp1KharidTbl.DefaultView.ToTable();
                // The foroosh loop runs inside the kharid loop, so one foroosh row can be moved
                // several times; the last matching test decides its place. Example, kharid prices
                // 100, 80, 60: a foroosh at 90 falls in the 100..80 band at i = 0 and goes after
                // the 80 row. A foroosh at 50 is below both at i = 0, goes after the 60 row, and
                // is moved there again at i = 2.
                for (int i = 0; i < temp1KharidTbl.Rows.Count; i++)
                {
                    for (int j = 0; j < temp1ForooshTbl.Rows.Count; j++)
                    {
                        // The last kharid has no lower neighbour, so any foroosh priced at or
                        // below the cheapest goes right after it.
                        if (i == temp1KharidTbl.Rows.Count - 1)
                        {
                            if (Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) <= Convert.ToDouble(temp1KharidTbl.Rows[i]["uniqPrice"]))
                            {
                                DataRow row = tbl.NewRow();
                                row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"]))].ItemArray;
                                tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"])));
                                tbl.Rows.InsertAt(row, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1KharidTbl.Rows[i]["radif"]))) + 1);
                            }
                        }
                        else if (Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) <= Convert.ToDouble(temp1KharidTbl.Rows[i]["uniqPrice"]) &&
                            Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) >= Convert.ToDouble(temp1KharidTbl.Rows[i + 1]["uniqPrice"]))
                        {
                            // Band case: a price between kharid i and kharid i + 1, inclusive,
                            // goes after the cheaper neighbour i + 1. This is reached only when i
                            // is not the last entry, so i + 1 is in range.
                            DataRow row = tbl.NewRow();
                            row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"]))].ItemArray;
                            tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"])));
                            tbl.Rows.InsertAt(row, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1KharidTbl.Rows[i + 1]["radif"]))) + 1);
                        }
                        else if (i == 0)
                        {
                            // Only at i = 0 are prices outside the top pair handled: at or above
                            // both of the two highest prices, or below both. At least two kharid
                            // entries exist here, since i = 0 is not the last.
                            if ((Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) >= Convert.ToDouble(temp1KharidTbl.Rows[i]["uniqPrice"]) &&
                                Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) >= Convert.ToDouble(temp1KharidTbl.Rows[i + 1]["uniqPrice"])) ||
                                (Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) < Convert.ToDouble(temp1KharidTbl.Rows[i]["uniqPrice"]) &&
                                Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) < Convert.ToDouble(temp1KharidTbl.Rows[i + 1]["uniqPrice"])))
                            {
                                // At or above the highest price: placed after the most expensive
                                // kharid row.
                                if (Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) >= Convert.ToDouble(temp1KharidTbl.Rows[i]["uniqPrice"]) &&
                                    Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) >= Convert.ToDouble(temp1KharidTbl.Rows[i + 1]["uniqPrice"]))
                                {
                                    DataRow row = tbl.NewRow();
                                    row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"]))].ItemArray;
                                    tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"])));
                                    tbl.Rows.InsertAt(row, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1KharidTbl.Rows[i]["radif"]))) + 1);
                                }
                                else
                                {
                                    // Below both top prices: placed after the cheapest kharid row,
                                    // the last one in the descending list.
                                    DataRow row = tbl.NewRow();
                                    row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"]))].ItemArray;
                                    tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"])));
                                    tbl.Rows.InsertAt(row, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1KharidTbl.Rows[temp1KharidTbl.Rows.Count - 1]["radif"]))) + 1);
                                }
                            }
                        }
                    }
                }
            }
            return tbl;
        }
        /// <summary>
        /// Pairs kharid/avaledore and foroosh/carfix buffer entries one to one, where quantities
        /// are equal and the foroosh uniqPrice is at least the kharid uniqPrice. Each paired
        /// foroosh row moves right after its kharid row. Both buffers are the caller's tables and
        /// lose their paired entries.
        /// </summary>
        private DataTable Eslah3Calc(DataTable tbl, DataTable temp1ForooshTbl, DataTable temp1KharidTbl)
        {
            if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
            {
                // Each move removes one entry from each buffer and restarts the scan from the
                // first kharid entry. Since the buffers only shrink, the loop ends once a full
                // scan finds no pair.
                bool moved = true;
                while (moved)
                {
                    moved = false;
                    for (int i = 0; i < temp1KharidTbl.Rows.Count && !moved; i++)
                    {
                        for (int j = 0; j < temp1ForooshTbl.Rows.Count; j++)
                        {
                            // Quantities are compared as doubles with ==, so only exactly equal
                            // values pair. Example: kharid (qty 4, price 50) and foroosh (qty 4,
                            // price 55) pair; foroosh (qty 4, price 45) does not.
                            if (Convert.ToDouble(temp1ForooshTbl.Rows[j]["uniqPrice"]) >= Convert.ToDouble(temp1KharidTbl.Rows[i]["uniqPrice"]) &&
                                Convert.ToDouble(temp1ForooshTbl.Rows[j]["quantity"]) == Convert.ToDouble(temp1KharidTbl.Rows[i]["quantity"]))
                            {
                                DataRow row = tbl.NewRow();
                                row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"]))].ItemArray;
                                tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[j]["radif"])));
                                tbl.Rows.InsertAt(row, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1KharidTbl.Rows[i]["radif"]))) + 1);
                                // Removing entries shifts the indices of both buffers, which is
                                // why the scan breaks out and starts over instead of continuing.
                                temp1KharidTbl.Rows.RemoveAt(i);
                                temp1ForooshTbl.Rows.RemoveAt(j);
                                moved = true;
                                break;
                            }
                        }
                    }
                }
            }
            return tbl;
        }
        /// <summary>
        /// For each foroosh/carfix entry, last first, checks whether its uniqPrice is below the
        /// nearest kharid/avaledore price above it in the same product. If so, it moves the row
        /// just after the nearest earlier kharid/avaledore row priced at or below it, or after the
        /// product's first row when that row is kharid/avaledore. The move happens only if that
        /// row's mandehQuantity minus the foroosh quantity stays above zero.
        /// </summary>
        private DataTable Eslah4Calc(DataTable tbl, DataTable temp1ForooshTbl, DataTable temp1KharidTbl)
        {
            if (temp1KharidTbl.Rows.Count > 0 && temp1ForooshTbl.Rows.Count > 0)
            {
                // Each lookup goes through FindRadifIndex on the current table, so moves made for
                // later entries do not leave earlier entries pointing at stale positions.
                for (int i = temp1ForooshTbl.Rows.Count - 1; i >= 0; i--)
                {
                    // FirstKharidBeforeForooshForEslah4 returns 0 when no kharid/avaledore row
                    // precedes the foroosh in its product, so a foroosh price of 0 or more is not
                    // moved in that case.
                    if (Convert.ToDouble(temp1ForooshTbl.Rows[i]["uniqPrice"]) < 
                        FirstKharidBeforeForooshForEslah4(tbl, Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[i]["radif"])))))
                    {
                        int kharidIndex = FindKharidIndexSmallerThanForooshPriceForEslah4(tbl, 
                            Convert.ToInt16(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[i]["radif"]))),
                            Convert.ToDouble(temp1ForooshTbl.Rows[i]["uniqPrice"]));

                        // kharidIndex is -1 when no earlier match exists and the product's first
                        // row is not kharid/avaledore. The test reads the mandehQuantity currently
                        // stored in the target row. Example: mandehQuantity 15 and foroosh
                        // quantity 3 give 12 > 0, so the row moves; 3 and 3 give 0, so it does
                        // not.
                        if (kharidIndex >= 0 && Convert.ToDouble(tbl.Rows[kharidIndex]["mandehQuantity"]) - Convert.ToDouble(temp1ForooshTbl.Rows[i]["quantity"]) > 0)
                        {
                            DataRow row = tbl.NewRow();
                            row.ItemArray = tbl.Rows[FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[i]["radif"]))].ItemArray;
                            tbl.Rows.RemoveAt(FindRadifIndex(tbl, Convert.ToInt16(temp1ForooshTbl.Rows[i]["radif"])));
                            // kharidIndex lies above the foroosh row, so removing the foroosh row
                            // does not shift it, and kharidIndex + 1 is still the slot right after
                            // the kharid row.
                            tbl.Rows.InsertAt(row, kharidIndex + 1);
                        }
                    }
                }
            }
            return tbl;
        }
        /// <summary>
        /// Walks upward from forooshIndex and returns the uniqPrice of the first kharid/avaledore
        /// row it meets, stopping at the first row of the product or of the table. Returns 0 if
        /// that boundary row is not kharid/avaledore and none was met before it. Example: rows K
        /// 100, K 120, F: walking up from F, the 120 row is met first, so 120 is returned.
        /// </summary>
        private double FirstKharidBeforeForooshForEslah4(DataTable tbl, int forooshIndex)
        {
            double uniqPrice = 0;
            for (int i = forooshIndex; i >= 0; i--)
            {
                // Row 0 has no predecessor to compare products with, so it is treated as the
                // product boundary.
                if (i == 0)
                {
                    if (tbl.Rows[i]["factorType"].ToString() == "kharid" || tbl.Rows[i]["factorType"].ToString() == "avaledore")
                    {
                        uniqPrice = Convert.ToDouble(tbl.Rows[i]["uniqPrice"]);
                        break;
                    }
                    else
                    {
                        uniqPrice = 0;
                        break;
                    }
                }
                else if (Convert.ToInt64(tbl.Rows[i - 1]["product"]) != Convert.ToInt64(tbl.Rows[i]["product"]))
                {
                    // Row i is the first of its product here, so the walk stops whatever its type.
                    if (tbl.Rows[i]["factorType"].ToString() == "kharid" || tbl.Rows[i]["factorType"].ToString() == "avaledore")
                    {
                        uniqPrice = Convert.ToDouble(tbl.Rows[i]["uniqPrice"]);
                        break;
                    }
                    else
                    {
                        uniqPrice = 0;
                        break;
                    }
                }
                else if (tbl.Rows[i]["factorType"].ToString() == "kharid" || tbl.Rows[i]["factorType"].ToString() == "avaledore")
                {
                    uniqPrice = Convert.ToDouble(tbl.Rows[i]["uniqPrice"]);
                    break;
                }
            }
            return uniqPrice;
        }
        /// <summary>
        /// Walks upward from the foroosh row and returns the index of the first kharid/avaledore
        /// row priced at or below forooshPrice. If none is found before the product's first row,
        /// that first row's index is returned when it is kharid/avaledore, whatever its price, and
        /// -1 otherwise. Example: rows K 100 (first), K 70, K 120, F 90: the walk skips 120 and
        /// returns index 1; with F 50 nothing fits and index 0 is returned.
        /// </summary>
        private int FindKharidIndexSmallerThanForooshPriceForEslah4(DataTable tbl, int forooshIndex, double forooshPrice)
        {
            int kharidIndex = -1;
            for (int i = forooshIndex; i >= 0; i--)
            {
                if (i == 0)
                {
                    // Both price branches give the same index: at the boundary, any
                    // kharid/avaledore row is accepted.
                    if (tbl.Rows[i]["factorType"].ToString() == "kharid" || tbl.Rows[i]["factorType"].ToString() == "avaledore")
                    {
                        if (Convert.ToDouble(tbl.Rows[i]["uniqPrice"]) <= forooshPrice)
                        {
                            kharidIndex = i;
                            break;
                        }
                        else
                        {
                            kharidIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        kharidIndex = -1;
                        break;
                    }
                }
                else if (Convert.ToInt64(tbl.Rows[i - 1]["product"]) != Convert.ToInt64(tbl.Rows[i]["product"]))
                {
                    if (tbl.Rows[i]["factorType"].ToString() == "kharid" || tbl.Rows[i]["factorType"].ToString() == "avaledore")
                    {
                        if (Convert.ToDouble(tbl.Rows[i]["uniqPrice"]) <= forooshPrice)
                        {
                            kharidIndex = i;
                            break;
                        }
                        else
                        {
                            kharidIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        kharidIndex = -1;
                        break;
                    }
                }
                else if (tbl.Rows[i]["factorType"].ToString() == "kharid" || tbl.Rows[i]["factorType"].ToString() == "avaledore")
                {
                    // Rows inside the product are accepted only when their price is at or below
                    // forooshPrice; other rows let the walk continue upward.
                    if (Convert.ToDouble(tbl.Rows[i]["uniqPrice"]) <= forooshPrice)
                    {
                        kharidIndex = i;
                        break;
                    }
                }
            }
            return kharidIndex;
        }
        /// <summary>
        /// Linear search for the row whose radif equals the given value. Returns 0 both for a match
        /// at row 0 and when no row matches. radif is read through Convert.ToInt16, so values
        /// outside that range throw.
        /// </summary>
        private int FindRadifIndex(DataTable ret, int radif)
        {
            int index = 0;
            for (int i = 0; i < ret.Rows.Count; i++)
            {
                if (Convert.ToInt16(ret.Rows[i]["radif"]) == radif)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Linear search by radif that returns the matching row's product pk, or 0 when no row
        /// matches.
        /// </summary>
        private Int64 FindRadifProductPK(DataTable ret, int radif)
        {
            Int64 index = 0;
            for (int i = 0; i < ret.Rows.Count; i++)
            {
                if (Convert.ToInt16(ret.Rows[i]["radif"]) == radif)
                {
                    index = Convert.ToInt64(ret.Rows[i]["product"]);
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Turns a value into the text of a long for the SQL filters. "12" gives "12"; DBNull,
        /// which Convert.ToString turns into an empty string, "12.5" or any other non-integer text
        /// gives "0".
        /// </summary>
        private static string SqlNumber(object value)
        {
            long number;
            return long.TryParse(Convert.ToString(value), out number) ? number.ToString() : "0";
        }
        /// <summary>
        /// Builds ret with one row per movement of the selected products and depos between
        /// firstDate and secondDate, each marked type input or output. Sources are factor lines,
        /// resid/havaleh lines, zayeat transfers and expense rows, anbarToAnbar transfers and
        /// TolidDastoor rows. It then sorts ret by depo and product (or by sortMode) and, for
        /// btsType "average", fills realQuantity, mandehQuantity, mandehRemain and the moving
        /// average price in row order. An exception outside the per-row handlers shows a message
        /// box, and the table built so far is returned.
        /// </summary>
        public DataTable BTSCalc(DataTable productsList, string firstDate, string secondDate, Int64 fpCode, string btsType)
        {
            DataTable ret = new DataTable();

            ret.Columns.Add("productName", typeof(string));
            ret.Columns.Add("productSerial", typeof(string));
            ret.Columns.Add("productBarcode", typeof(string));
            ret.Columns.Add("productCode", typeof(Int64));
            ret.Columns.Add("factorPK", typeof(Int64));
            ret.Columns.Add("linePK", typeof(Int64));
            ret.Columns.Add("type", typeof(string));
            ret.Columns.Add("factorType", typeof(string));
            ret.Columns.Add("depo", typeof(Int64));
            ret.Columns.Add("product", typeof(Int64));
            ret.Columns.Add("quantity", typeof(decimal));
            ret.Columns.Add("uniqPrice", typeof(decimal));
            ret.Columns.Add("totalPrice3", typeof(decimal));
            ret.Columns.Add("date", typeof(string));
            ret.Columns.Add("time", typeof(string));
            ret.Columns.Add("code", typeof(Int64));
            ret.Columns.Add("inQuantity", typeof(decimal));
            ret.Columns.Add("outQuantity", typeof(decimal));
            ret.Columns.Add("mandehQuantity", typeof(decimal));
            ret.Columns.Add("outRemain", typeof(decimal));
            ret.Columns.Add("outPrice", typeof(decimal));
            ret.Columns.Add("inPrice", typeof(decimal));
            ret.Columns.Add("inRemain", typeof(decimal));
            ret.Columns.Add("mandehRemain", typeof(decimal));
            ret.Columns.Add("description", typeof(string));
            ret.Columns.Add("btsType", typeof(string));
            ret.Columns.Add("averagePrice", typeof(decimal));
            ret.Columns.Add("totalMandehQuantity", typeof(decimal));
            ret.Columns.Add("totalOutQuantity", typeof(decimal));
            ret.Columns.Add("forooshArzPrice", typeof(double));
            ret.Columns.Add("arzName", typeof(string));
            // Keeps the factorDate text as read, since date may be cut to the day or extended with
            // the time for sorting.
            ret.Columns.Add("realDate", typeof(string));
            // Running quantity per product and depo, filled after sorting. damani and pamani rows
            // leave it unchanged, while mandehQuantity still moves by their quantity.
            ret.Columns.Add("realQuantity", typeof(decimal));
            // Declared before the try so the outer catch can show which row the running loop had
            // reached.
            int i = 0;
            #region
            try
            {
                // Products, contacts and depos of fpCode are loaded once into Hashtables keyed by
                // pk, so each factor line is resolved without further queries.
                MainAction ma = new MainAction();
                Hashtable prodHt = new Hashtable();
                DataTable prodList = new DataTable();
                // Reads only products.type = 1 of this fpCode. A factor line whose product is not
                // among them finds no entry in prodHt.
                prodList = ma.PublicSelectThread("select arz.name as arzName,products.minForooshPriceArz,products.buyPrice,products.arzPK,ProductsScale.thirdScale,products.pk,products.name,products.code,products.serialNo,products.barcode " +
                    "from products inner join ProductsScale on ProductsScale.pk = products.scale left join arz on arz.pk = products.arzPK where products.fpCode = " + fpCode + " and products.type = 1", Public.PublicVars.publicConString);
                if (prodList.Rows.Count > 0)
                {
                    for (int pl = 0; pl < prodList.Rows.Count; pl++)
                    {
                        prodBuyPrice.Add(Convert.ToInt64(prodList.Rows[pl]["pk"]), Convert.ToDouble(prodList.Rows[pl]["buyPrice"]));
                        // List positions used below: 0 pk, 1 code, 2 name, 3 serialNo, 4 barcode,
                        // 5 thirdScale (which multiplies output quantities), 6 minForooshPriceArz,
                        // 7 arzName.
                        List<string> prod = new List<string>();
                        prod.Add(prodList.Rows[pl]["pk"].ToString());
                        prod.Add(prodList.Rows[pl]["code"].ToString());
                        prod.Add(prodList.Rows[pl]["name"].ToString());
                        prod.Add(prodList.Rows[pl]["serialNo"].ToString());
                        prod.Add(prodList.Rows[pl]["barcode"].ToString());
                        prod.Add(prodList.Rows[pl]["thirdScale"].ToString());
                        prod.Add(prodList.Rows[pl]["minForooshPriceArz"].ToString());
                        prod.Add(prodList.Rows[pl]["arzName"].ToString());
                        // Hashtable matches keys with Equals on the boxed values.
                        // prodHt[row1["productPK"]] therefore finds an entry only when the
                        // factorBody column comes back as the same CLR type as products.pk; the
                        // same holds for contacts and depos.
                        prodHt.Add(prodList.Rows[pl]["pk"], prod);
                    }
                }
                prodList.Dispose();
                Hashtable contactHt = new Hashtable();
                DataTable contactList = new DataTable();
                // Contact list positions: 0 pk, 1 haname, 2 haFamily, 3 hoName. Only customer and
                // eftetahiyeh contacts are loaded, and the three names form the row description.
                contactList = ma.PublicSelectThread("select pk,haname,haFamily,hoName from contacts where (type = 'customer' or type = 'eftetahiyeh') and fpCode = " + fpCode, Public.PublicVars.publicConString);
                if (contactList.Rows.Count > 0)
                {
                    for (int pl = 0; pl < contactList.Rows.Count; pl++)
                    {
                        List<string> contact = new List<string>();
                        contact.Add(contactList.Rows[pl]["pk"].ToString());
                        contact.Add(contactList.Rows[pl]["haname"].ToString());
                        contact.Add(contactList.Rows[pl]["haFamily"].ToString());
                        contact.Add(contactList.Rows[pl]["hoName"].ToString());
                        contactHt.Add(contactList.Rows[pl]["pk"], contact);
                    }
                }
                contactList.Dispose();
                Hashtable depoHt = new Hashtable();
                DataTable depoList = new DataTable();
                // Depo list positions: 0 pk, 1 name; zayeat rows read both, others only the pk.
                depoList = ma.PublicSelectThread("select pk,name from depo where fpCode = " + fpCode, Public.PublicVars.publicConString);
                if (depoList.Rows.Count > 0)
                {
                    for (int pl = 0; pl < depoList.Rows.Count; pl++)
                    {
                        List<string> depo = new List<string>();
                        depo.Add(depoList.Rows[pl]["pk"].ToString());
                        depo.Add(depoList.Rows[pl]["name"].ToString());
                        depoHt.Add(depoList.Rows[pl]["pk"], depo);
                    }
                }
                depoList.Dispose();
                // Dates shorter than 12 characters get a time appended, so string comparison
                // covers whole days: firstDate from 00:00:01 and secondDate to 23:59:59. Longer
                // strings are used as given.
                if (firstDate.Length < 12)
                    firstDate += " 00:00:01";
                if (secondDate.Length < 12)
                    secondDate += " 23:59:59";
                // Single quotes are doubled because the dates go inside quoted SQL literals.
                firstDate = firstDate.Replace("'", "''");
                secondDate = secondDate.Replace("'", "''");
                string temp = string.Empty;
                // Builds an OR list that pairs each productsList product with its depo as either
                // depoPK or depo2PK. Product and depo values pass through SqlNumber.
                if (!this.allProductsAndDepoesSelected)
                {
                    temp = "(";
                    for (int i2 = 0; i2 < productsList.Rows.Count; i2++)
                    {
                        if (i2 == 0)
                            temp = temp + " (productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (depoPK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + " or depo2PK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                        else
                            temp = temp + " or (productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (depoPK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + " or depo2PK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                    }
                    temp += ")";
                }
                DataTable tbl = new DataTable();
                // Fetches all factor lines of fpCode in the date range whose recordType is empty,
                // factor or zayeat. The upper bound uses only the first 10 characters of
                // secondDate followed by 23:59:59. Product and depo filtering happens in the loop
                // below, not in this query.
                tbl = MainAction.PublicSelect("select totalPrice3,active,totalPrice1,depo2PK,iszayeatHazineh,factorBody.totalPrice2,factorHeader.customerPK,factorBody.depoPK,factorBody.depo2PK, factorHeader.iszayeatHazineh,factorHeader.factorType as factorType,factorHeader.time as factorTime,factorHeader.Code as factorCode,factorHeader.date as factorDate,factorHeader.pk as factorPK,factorBody.depopk,factorBody.productpk,factorBody.recordType,factorBody.quantity,factorBody.uniqprice " +
                                            "from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where date >='" + firstDate + "' and date <= '" + secondDate.Substring(0, 10) + " 23:59:59' and (factorBody.recordType = '' or factorBody.recordType = 'factor' or factorBody.recordType = 'zayeat') and factorBody.fpCode = " + fpCode);
                if (tbl.Rows.Count > 0)
                {
                    foreach (DataRow row1 in tbl.Rows)
                    {
                        // A line is kept when some productsList row has its product and has as its
                        // depo either the line's depoPK or depo2PK. This is a linear scan of
                        // productsList for each line.
                        bool allow = false;
                        for (int i2 = 0; i2 < productsList.Rows.Count; i2++)
                        {
                            if (Convert.ToInt64(productsList.Rows[i2]["productPK"]) == Convert.ToInt64(row1["productPK"]) && (Convert.ToInt64(productsList.Rows[i2]["depoPK"]) == Convert.ToInt64(row1["depoPK"]) || Convert.ToInt64(productsList.Rows[i2]["depoPK"]) == Convert.ToInt64(row1["depo2PK"])))
                            {
                                allow = true;
                                break;
                            }
                        }
                        if (allow)
                        {
                            List<string> prod = new List<string>();
                            // A Hashtable lookup gives null for an absent key, and the lists are
                            // then indexed without a check. In the zayeat branches, which are
                            // outside the inner try, such an exception reaches the outer catch and
                            // ends the whole build.
                            prod = (List<string>)prodHt[row1["productPK"]];
                            List<string> contact = new List<string>();
                            contact = (List<string>)contactHt[row1["customerPK"]];
                            List<string> depo = new List<string>();
                            depo = (List<string>)depoHt[row1["depoPK"]];
                            List<string> depo2 = new List<string>();
                            depo2 = (List<string>)depoHt[row1["depo2PK"]];


                            string type = string.Empty;
                            // zayeat lines and the two pishfactor types skip this block; zayeat is
                            // handled separately below, and pishfactor lines produce no row.
                            if (row1["factorType"].ToString() != "zayeat" && row1["factorType"].ToString() != "pishfactorforoosh" && row1["factorType"].ToString() != "pishfactorforooshcarfix")//در صورتی که فاکتور باشه که وارد اینجا میشه
                            {
                                // Any exception while building the row drops this line silently,
                                // because the catch is empty. Examples are a missing product, depo
                                // or contact entry, or a zero quantity in a division.
                                try
                                {
                                    // These lines are added only when calcRH is set and active is
                                    // "1".
                                    if (row1["factorType"].ToString() == "resid" || row1["factorType"].ToString() == "residcarfix" || row1["factorType"].ToString() == "havalehcarfix" || row1["factorType"].ToString() == "havaleh")
                                    {
                                        if (this.calcRH)
                                        {
                                            if (row1["active"].ToString() == "1")
                                            {
                                                DataRow row2 = ret.NewRow();
                                                // resid and residcarfix are inputs with the raw
                                                // quantity; havaleh and havalehcarfix are outputs
                                                // with quantity times thirdScale.
                                                if (row1["factorType"].ToString() == "resid" || row1["factorType"].ToString() == "residcarfix")
                                                {
                                                    type = "input";
                                                    row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                                }
                                                else
                                                {
                                                    type = "output";
                                                    row2["quantity"] = Convert.ToDecimal(row1["quantity"]) * Convert.ToDecimal(prod[5]);
                                                }
                                                row2["productName"] = prod[2];
                                                row2["productSerial"] = prod[3];
                                                row2["productBarcode"] = prod[4];

                                                if (prod[6] != null)
                                                    row2["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                                else
                                                    row2["forooshArzPrice"] = 0;

                                                if (prod[7] != null)
                                                    row2["arzName"] = prod[7];
                                                else
                                                    row2["arzName"] = string.Empty;
                                                row2["productCode"] = Convert.ToInt64(prod[1]);
                                                row2["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                                row2["type"] = type;
                                                row2["factorType"] = row1["factorType"].ToString();
                                                row2["depo"] = Convert.ToInt64(depo[0]);
                                                row2["product"] = Convert.ToInt64(prod[0]);
                                                // The unit price of these rows is totalPrice1 as
                                                // stored, not divided by quantity.
                                                row2["uniqPrice"] = Convert.ToDouble(row1["totalPrice1"]);
                                                // A factorDate shorter than 11 characters gets the
                                                // factor time appended, so rows of one day order by
                                                // time.
                                                if (row1["factorDate"].ToString().Length < 11)
                                                {
                                                    row2["date"] = row1["factorDate"].ToString() + " " + row1["factortime"].ToString();
                                                }
                                                else
                                                {
                                                    row2["date"] = row1["factorDate"].ToString();
                                                }
                                                row2["realDate"] = row1["factorDate"].ToString();
                                                row2["time"] = row1["factortime"].ToString();
                                                row2["code"] = Convert.ToInt64(row1["factorCode"]);
                                                ret.Rows.Add(row2);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A factorType not listed in either test below still
                                        // produces a row, with an empty type and no quantity or
                                        // price. The running loop treats it as neither input nor
                                        // output.
                                        DataRow row2 = ret.NewRow();
                                        // Input types: avaledore, kharid, bforoosh and damani,
                                        // with uniqPrice = totalPrice2 / quantity. Example:
                                        // quantity 5 and totalPrice2 1000 give uniqPrice 200.
                                        if (row1["factorType"].ToString() == "avaledore" || row1["factorType"].ToString() == "kharid" || row1["factorType"].ToString() == "bforoosh" || row1["factorType"].ToString() == "damani")
                                        {
                                            type = "input";
                                            if (row1["factorType"].ToString() == "damani")
                                            {
                                                row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                                row2["uniqPrice"] = Convert.ToDecimal(row1["totalPrice2"]) / Convert.ToDecimal(row1["quantity"]);
                                            }
                                            else
                                            {
                                                row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                                row2["uniqPrice"] = Convert.ToDecimal(row1["totalPrice2"]) / Convert.ToDecimal(row1["quantity"]);
                                            }
                                        }
                                        else if (row1["factorType"].ToString() == "foroosh" || row1["factorType"].ToString() == "bkharid" || row1["factorType"].ToString() == "pamani" || row1["factorType"].ToString() == "carfix")
                                        {
                                            // Output types: foroosh, bkharid, pamani and carfix,
                                            // with quantity multiplied by thirdScale. Example:
                                            // quantity 2, thirdScale 12 and totalPrice2 240 give
                                            // quantity 24 and uniqPrice 240 / 2 / 12 = 10. pamani
                                            // rows get uniqPrice 0.
                                            type = "output";
                                            if (row1["factorType"].ToString() == "pamani")
                                            {
                                                row2["quantity"] = Convert.ToDecimal(row1["quantity"]) * Convert.ToDecimal(prod[5]);
                                                row2["uniqPrice"] = 0;
                                            }
                                            else
                                            {
                                                row2["quantity"] = Convert.ToDecimal(row1["quantity"]) * Convert.ToDecimal(prod[5]);
                                                row2["uniqPrice"] = (Convert.ToDecimal(row1["totalPrice2"]) / Convert.ToDecimal(row1["quantity"]) / Convert.ToDecimal(prod[5]));
                                            }
                                        }
                                        row2["productName"] = prod[2];
                                        row2["productSerial"] = prod[3];
                                        row2["productBarcode"] = prod[4];

                                        if (prod[6] != null)
                                            row2["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                        else
                                            row2["forooshArzPrice"] = 0;

                                        if (prod[7] != null)
                                            row2["arzName"] = prod[7];
                                        else
                                            row2["arzName"] = string.Empty;
                                        row2["productCode"] = Convert.ToInt64(prod[1]);
                                        row2["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                        row2["totalPrice3"] = Convert.ToDecimal(row1["totalPrice3"]);
                                        row2["type"] = type;
                                        row2["factorType"] = row1["factorType"].ToString();
                                        row2["depo"] = Convert.ToInt64(depo[0]);
                                        row2["product"] = Convert.ToInt64(prod[0]);
                                        if (row1["factorType"].ToString() == "kharid" || row1["factorType"].ToString() == "bforoosh")
                                        {
                                            if (this.isSameDateSort)
                                            {
                                                row2["date"] = row1["factorDate"].ToString().Substring(0, 10) + " 00:00:00";
                                            }
                                            else
                                            {
                                                row2["date"] = row1["factorDate"].ToString();
                                            }
                                            row2["time"] = row1["factortime"].ToString();
                                        }
                                        else
                                        {
                                            row2["date"] = row1["factorDate"].ToString();
                                            row2["time"] = row1["factortime"].ToString();
                                        }
                                        row2["realDate"] = row1["factorDate"].ToString();
                                        row2["code"] = Convert.ToInt64(row1["factorCode"]);
                                        // description joins haname, haFamily and hoName with
                                        // spaces and trims the ends. A customerPK absent from
                                        // contactHt makes contact null and drops the line through
                                        // the empty catch.
                                        row2["description"] = (contact[1] + " " + contact[2] + " " + contact[3]).Trim();
                                        ret.Rows.Add(row2);
                                    }
                                }
                                catch (Exception)
                                { }
                            }
                            // depoPK is set only when productsList has exactly one row. The zayeat
                            // branches then emit only the side of a transfer that touches that
                            // depo.
                            Int64 depoPK = 0;
                            if (productsList.Rows.Count == 1)
                            {
                                depoPK = Convert.ToInt64(productsList.Rows[0]["depoPK"]);
                            }
                            // zayeat with iszayeatHazineh 0 is a move between depoPK and depo2PK:
                            // an output row at the source depo and an input row at depo2, both
                            // priced totalPrice1 / quantity.
                            if (row1["factorType"].ToString() == "zayeat" && Convert.ToInt16(row1["iszayeatHazineh"]) == 0)//در صورتی که انتقال باشه که وارد اینجا میشه
                            {
                                if (productsList.Rows.Count == 1)
                                {
                                    // depo[0] is the pk text from depoHt, compared as text with
                                    // the selected depo.
                                    if (depoPK.ToString() == depo[0])
                                    {
                                        type = string.Empty;
                                        DataRow row2 = ret.NewRow();
                                        type = "output";
                                        row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                        row2["uniqPrice"] = Convert.ToDecimal(row1["totalPrice1"]) / Convert.ToDecimal(row1["quantity"]);
                                        row2["totalPrice3"] = Convert.ToDecimal(row1["totalPrice3"]);
                                        row2["productName"] = prod[2];
                                        row2["productSerial"] = prod[3];
                                        row2["productBarcode"] = prod[4];

                                        if (prod[6] != null)
                                            row2["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                        else
                                            row2["forooshArzPrice"] = 0;

                                        if (prod[7] != null)
                                            row2["arzName"] = prod[7];
                                        else
                                            row2["arzName"] = string.Empty;
                                        row2["productCode"] = Convert.ToInt64(prod[1]);
                                        row2["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                        row2["type"] = type;
                                        row2["factorType"] = row1["factorType"].ToString();
                                        row2["depo"] = Convert.ToInt64(depo[0]);
                                        row2["product"] = Convert.ToInt64(prod[0]);
                                        row2["date"] = row1["factorDate"].ToString();
                                        row2["realDate"] = row1["factorDate"].ToString();
                                        row2["time"] = row1["factortime"].ToString();
                                        row2["code"] = Convert.ToInt64(row1["factorCode"]);
                                        // The description names the target depo through
                                        // Public.Class1.GetDepoName when depo2 was found;
                                        // otherwise description stays DBNull.
                                        if (depo2 != null)
                                            row2["description"] = "انتقال به انبار " + Public.Class1.GetDepoName(Convert.ToInt64(depo2[0]));
                                        ret.Rows.Add(row2);
                                    }
                                    // The two tests are independent, so a line whose depoPK and
                                    // depo2PK both equal the selected depo adds both an output and
                                    // an input row.
                                    if (depoPK.ToString() == row1["depo2PK"].ToString())
                                    {
                                        type = string.Empty;
                                        DataRow row2 = ret.NewRow();
                                        type = "input";
                                        row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                        row2["uniqPrice"] = Convert.ToDecimal(row1["totalPrice1"]) / Convert.ToDecimal(row1["quantity"]);
                                        row2["totalPrice3"] = Convert.ToDecimal(row1["totalPrice3"]);
                                        row2["productName"] = prod[2];
                                        row2["productSerial"] = prod[3];
                                        row2["productBarcode"] = prod[4];

                                        if (prod[6] != null)
                                            row2["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                        else
                                            row2["forooshArzPrice"] = 0;

                                        if (prod[7] != null)
                                            row2["arzName"] = prod[7];
                                        else
                                            row2["arzName"] = string.Empty;
                                        row2["productCode"] = Convert.ToInt64(prod[1]);
                                        row2["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                        row2["type"] = type;
                                        row2["factorType"] = row1["factorType"].ToString();
                                        row2["depo"] = Convert.ToInt64(depo2[0]);
                                        row2["product"] = Convert.ToInt64(prod[0]);
                                        row2["date"] = row1["factorDate"].ToString();
                                        row2["realDate"] = row1["factorDate"].ToString();
                                        row2["time"] = row1["factortime"].ToString();
                                        row2["code"] = Convert.ToInt64(row1["factorCode"]);
                                        row2["description"] = "انتقال از انبار " + depo[1];
                                        ret.Rows.Add(row2);
                                    }
                                }
                                else
                                {
                                    // With several productsList rows, both sides are added even
                                    // when only one of the two depos is in productsList, because
                                    // the allow test required only one of them to match.
                                    type = string.Empty;
                                    DataRow row2 = ret.NewRow();
                                    type = "output";
                                    row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                    row2["uniqPrice"] = Convert.ToDecimal(row1["totalPrice1"]) / Convert.ToDecimal(row1["quantity"]);
                                    row2["totalPrice3"] = Convert.ToDecimal(row1["totalPrice3"]);
                                    row2["productName"] = prod[2];
                                    row2["productSerial"] = prod[3];
                                    row2["productBarcode"] = prod[4];

                                    if (prod[6] != null)
                                        row2["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                    else
                                        row2["forooshArzPrice"] = 0;

                                    if (prod[7] != null)
                                        row2["arzName"] = prod[7];
                                    else
                                        row2["arzName"] = string.Empty;
                                    row2["productCode"] = Convert.ToInt64(prod[1]);
                                    row2["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                    row2["type"] = type;
                                    row2["factorType"] = row1["factorType"].ToString();
                                    row2["depo"] = Convert.ToInt64(depo[0]);
                                    row2["product"] = Convert.ToInt64(prod[0]);
                                    row2["date"] = row1["factorDate"].ToString();
                                    row2["realDate"] = row1["factorDate"].ToString();
                                    row2["time"] = row1["factortime"].ToString();
                                    row2["code"] = Convert.ToInt64(row1["factorCode"]);
                                    row2["description"] = "انتقال به انبار " + depo2[1];
                                    ret.Rows.Add(row2);

                                    type = string.Empty;
                                    DataRow row3 = ret.NewRow();
                                    type = "input";
                                    row3["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                    row3["uniqPrice"] = Convert.ToDecimal(row1["totalPrice1"]) / Convert.ToDecimal(row1["quantity"]);
                                    row3["totalPrice3"] = Convert.ToDecimal(row1["totalPrice3"]);
                                    row3["productName"] = prod[2];
                                    row3["productSerial"] = prod[3];
                                    row3["productBarcode"] = prod[4];

                                    if (prod[6] != null)
                                        row3["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                    else
                                        row3["forooshArzPrice"] = 0;

                                    if (prod[7] != null)
                                        row3["arzName"] = prod[7];
                                    else
                                        row3["arzName"] = string.Empty;
                                    row3["productCode"] = Convert.ToInt64(prod[1]);
                                    row3["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                    row3["type"] = type;
                                    row3["factorType"] = row1["factorType"].ToString();
                                    row3["depo"] = Convert.ToInt64(depo2[0]);
                                    row3["product"] = Convert.ToInt64(prod[0]);
                                    row3["date"] = row1["factorDate"].ToString();
                                    row3["realDate"] = row1["factorDate"].ToString();
                                    row3["time"] = row1["factortime"].ToString();
                                    row3["code"] = Convert.ToInt64(row1["factorCode"]);
                                    row3["description"] = "انتقال از انبار " + depo[1];
                                    ret.Rows.Add(row3);
                                }
                            }

                            // iszayeatHazineh 1 produces a single output row at the source depo
                            // with a fixed description; nothing is added on the depo2 side.
                            if (row1["factorType"].ToString() == "zayeat" && Convert.ToInt16(row1["iszayeatHazineh"]) == 1)
                            {
                                if (productsList.Rows.Count == 1)
                                {
                                    if (depoPK.ToString() == row1["depoPK"].ToString())
                                    {
                                        type = string.Empty;
                                        DataRow row2 = ret.NewRow();
                                        type = "output";
                                        row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                        // A zero totalPrice1 or quantity gives uniqPrice 0 instead
                                        // of dividing.
                                        if (Convert.ToDecimal(row1["totalPrice1"]) == 0 || Convert.ToDecimal(row1["quantity"]) == 0)
                                            row2["uniqPrice"] = 0;
                                        else
                                            row2["uniqPrice"] = Convert.ToDecimal(row1["totalPrice1"]) / Convert.ToDecimal(row1["quantity"]);
                                        row2["totalPrice3"] = Convert.ToDecimal(row1["totalPrice3"]);
                                        row2["productName"] = prod[2];
                                        row2["productSerial"] = prod[3];
                                        row2["productBarcode"] = prod[4];

                                        if (prod[6] != null)
                                            row2["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                        else
                                            row2["forooshArzPrice"] = 0;

                                        if (prod[7] != null)
                                            row2["arzName"] = prod[7];
                                        else
                                            row2["arzName"] = string.Empty;
                                        row2["productCode"] = Convert.ToInt64(prod[1]);
                                        row2["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                        row2["type"] = type;
                                        row2["factorType"] = row1["factorType"].ToString();
                                        row2["depo"] = Convert.ToInt64(depo[0]);
                                        row2["product"] = Convert.ToInt64(prod[0]);
                                        row2["date"] = row1["factorDate"].ToString();
                                        row2["realDate"] = row1["factorDate"].ToString();
                                        row2["time"] = row1["factortime"].ToString();
                                        row2["code"] = Convert.ToInt64(row1["factorCode"]);
                                        row2["description"] = "انتقال به هزینه ";
                                        ret.Rows.Add(row2);
                                    }
                                }
                                else
                                {
                                    type = string.Empty;
                                    DataRow row2 = ret.NewRow();
                                    type = "output";
                                    row2["quantity"] = Convert.ToDecimal(row1["quantity"]);
                                    row2["uniqPrice"] = Convert.ToDecimal(row1["totalPrice1"]) / Convert.ToDecimal(row1["quantity"]);
                                    row2["totalPrice3"] = Convert.ToDecimal(row1["totalPrice3"]);
                                    row2["productName"] = prod[2];
                                    row2["productSerial"] = prod[3];
                                    row2["productBarcode"] = prod[4];

                                    if (prod[6] != null)
                                        row2["forooshArzPrice"] = Convert.ToDouble(prod[6]);
                                    else
                                        row2["forooshArzPrice"] = 0;

                                    if (prod[7] != null)
                                        row2["arzName"] = prod[7];
                                    else
                                        row2["arzName"] = string.Empty;
                                    row2["productCode"] = Convert.ToInt64(prod[1]);
                                    row2["factorPK"] = Convert.ToInt64(row1["factorPK"]);
                                    row2["type"] = type;
                                    row2["factorType"] = row1["factorType"].ToString();
                                    row2["depo"] = Convert.ToInt64(depo[0]);
                                    row2["product"] = Convert.ToInt64(prod[0]);
                                    row2["date"] = row1["factorDate"].ToString();
                                    row2["realDate"] = row1["factorDate"].ToString();
                                    row2["time"] = row1["factortime"].ToString();
                                    row2["code"] = Convert.ToInt64(row1["factorCode"]);
                                    row2["description"] = "انتقال به هزینه ";
                                    ret.Rows.Add(row2);
                                }
                            }
                        }
                    }
                }
                #region انباری به انباری و کارهای قدیمی انبارگردانی

                // Transfer documents in anbarToAnbar give an output row at depoSource and an input
                // row at depoDestination. Each side is queried separately, so it is filtered on
                // its own depo column.
                if (this.calcAnbarToAnbar)
                {
                    if (!this.allProductsAndDepoesSelected)
                    {
                        // For this first query, each productsList pair is matched on depoSource
                        // only.
                        temp = "(";
                        for (int i2 = 0; i2 < productsList.Rows.Count; i2++)
                        {
                            if (i2 == 0)
                                temp = temp + " (productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (depoSource = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                            else
                                temp = temp + " or (productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (depoSource = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                        }
                        temp += ")";
                    }
                    if (this.allProductsAndDepoesSelected)
                    {
                        tbl = MainAction.PublicSelect("select arz.name as arzName,products.minForooshPriceArz,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,depo.name as sourceName,anbarToAnbar.pk as linePK, * from anbarToAnbar " +
                            "left join depo on depo.pk = anbartoanbar.deposource left join products on products.pk = anbartoanbar.productPK left join arz on arz.pk = products.arzPK where date >='" + firstDate + "' and date <= '" + secondDate + "' and products.fpCode = " + fpCode);
                    }
                    else
                    {
                        tbl = MainAction.PublicSelect("select arz.name as arzName,products.minForooshPriceArz,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,depo.name as sourceName,anbarToAnbar.pk as linePK, * from anbarToAnbar " +
                            "left join depo on depo.pk = anbartoanbar.deposource left join products on products.pk = anbartoanbar.productPK left join arz on arz.pk = products.arzPK where date >='" + firstDate + "' and date <= '" + secondDate + "' and products.fpCode = " + fpCode + " and " + temp);
                    }
                    if (tbl.Rows.Count > 0)
                    {
                        // Each source-side line becomes an output at depoSource, using the
                        // anbarToAnbar quantity and uniqPrice as stored.
                        foreach (DataRow dr in tbl.Rows)
                        {
                            DataRow row2 = ret.NewRow();
                            row2["productName"] = dr["productName"].ToString();
                            row2["productSerial"] = dr["productSerial"].ToString();
                            row2["productBarcode"] = dr["productBarcode"].ToString();
                            row2["productCode"] = Convert.ToInt64(dr["productCode"]);

                            if (dr["minForooshPriceArz"] != null)
                                row2["forooshArzPrice"] = Convert.ToDouble(dr["minForooshPriceArz"]);
                            else
                                row2["forooshArzPrice"] = 0;

                            if (dr["arzName"] != null)
                                row2["arzName"] = dr["arzName"].ToString();
                            else
                                row2["arzName"] = string.Empty;
                            row2["linePK"] = Convert.ToInt64(dr["linepk"]);
                            // sanadNo serves as both factorPK and code of the transfer rows, and
                            // linePK carries the anbarToAnbar pk.
                            row2["factorPK"] = Convert.ToInt64(dr["sanadNo"]);
                            row2["type"] = "output";
                            row2["factorType"] = "anbartoanbar";
                            row2["depo"] = Convert.ToInt64(dr["deposource"]);
                            row2["product"] = Convert.ToInt64(dr["productPK"]);
                            row2["quantity"] = Convert.ToDecimal(dr["quantity"]);
                            row2["uniqPrice"] = Convert.ToDecimal(dr["uniqPrice"]);
                            row2["date"] = dr["Date"].ToString();
                            row2["realDate"] = dr["Date"].ToString();
                            row2["time"] = dr["time"].ToString();
                            row2["code"] = Convert.ToInt64(dr["sanadNo"]);
                            // The description names the source depo from the join and the
                            // destination through Public.Class1.GetDepoName.
                            row2["description"] = "از " + dr["sourceName"].ToString() + " به " + Public.Class1.GetDepoName(Convert.ToInt64(dr["depoDestination"]));
                            ret.Rows.Add(row2);
                        }
                    }
                    // Second query: the productsList pairs are matched on depoDestination, and
                    // each line becomes an input at that depo.
                    if (!this.allProductsAndDepoesSelected)
                    {
                        temp = "(";
                        for (int i2 = 0; i2 < productsList.Rows.Count; i2++)
                        {
                            if (i2 == 0)
                                temp = temp + " (productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (depoDestination = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                            else
                                temp = temp + " or (productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (depoDestination = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                        }
                        temp += ")";
                    }
                    if (this.allProductsAndDepoesSelected)
                    {
                        tbl = MainAction.PublicSelect("select arz.name as arzName,products.minForooshPriceArz,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,depo.name as destinationName,anbarToAnbar.pk as linePK, * " +
                            "from anbarToAnbar left join depo on depo.pk = anbartoanbar.depoDestination left join products on products.pk = anbarToAnbar.productPK left join arz on arz.pk = products.arzPK where date >='" + firstDate + "' and date <= '" + secondDate + "' and products.fpCode = " + fpCode);
                    }
                    else
                    {
                        tbl = MainAction.PublicSelect("select arz.name as arzName,products.minForooshPriceArz,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,depo.name as destinationName,anbarToAnbar.pk as linePK, * " +
                            "from anbarToAnbar left join depo on depo.pk = anbartoanbar.depoDestination left join products on products.pk = anbarToAnbar.productPK left join arz on arz.pk = products.arzPK where date >='" + firstDate + "' and date <= '" + secondDate + "' and products.fpCode = " + fpCode + " and " + temp);
                    }
                    if (tbl.Rows.Count > 0)
                    {
                        foreach (DataRow dr in tbl.Rows)
                        {
                            DataRow row = ret.NewRow();
                            row["productName"] = dr["productName"].ToString();
                            row["productSerial"] = dr["productSerial"].ToString();
                            row["productBarcode"] = dr["productBarcode"].ToString();
                            row["productCode"] = Convert.ToInt64(dr["productCode"]);
                            row["factorPK"] = Convert.ToInt64(dr["sanadNo"]);
                            row["linePK"] = Convert.ToInt64(dr["linePK"]);

                            if (dr["minForooshPriceArz"] != null)
                                row["forooshArzPrice"] = Convert.ToDouble(dr["minForooshPriceArz"]);
                            else
                                row["forooshArzPrice"] = 0;

                            if (dr["arzName"] != null)
                                row["arzName"] = dr["arzName"].ToString();
                            else
                                row["arzName"] = string.Empty;
                            row["type"] = "input";
                            row["factorType"] = "anbartoanbar";
                            row["depo"] = Convert.ToInt64(dr["depoDestination"]);
                            row["product"] = Convert.ToInt64(dr["productPK"]);
                            row["quantity"] = Convert.ToDecimal(dr["quantity"]);
                            row["uniqPrice"] = Convert.ToDecimal(dr["uniqPrice"]);
                            row["date"] = dr["Date"].ToString();
                            row["realDate"] = dr["Date"].ToString();
                            row["time"] = dr["time"].ToString();
                            row["code"] = Convert.ToInt64(dr["sanadNo"]);
                            row["description"] = "از " + Public.Class1.GetDepoName(Convert.ToInt64(dr["depoSource"])) + " به " + dr["destinationName"].ToString();
                            ret.Rows.Add(row);
                        }

                    }
                }
                #endregion


                #region تولید

                // Production: each TolidDastoorHeader row yields a tolidin input of the produced
                // product, and each accepted TolidDastoorBody row yields a tolidout output of a
                // consumed product.
                if (this.calcTolid)
                {
                    if (!this.allProductsAndDepoesSelected)
                    {
                        temp = "(";
                        for (int i2 = 0; i2 < productsList.Rows.Count; i2++)
                        {
                            if (i2 == 0)
                                temp = temp + " (TolidDastoorHeader.productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (TolidDastoorHeader.depoPK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                            else
                                temp = temp + " or (TolidDastoorHeader.productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (TolidDastoorHeader.depoPK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                        }
                        temp += ")";
                    }
                    if (this.allProductsAndDepoesSelected)
                    {
                        tbl = MainAction.PublicSelect("select TolidDastoorHeader.btsUniq,arz.name as arzName,products.minForooshPriceArz,products.pk as headerProductPK,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,TolidDastoorHeader.Code as factorCode,TolidDastoorHeader.date as factorDate,TolidDastoorHeader.pk as factorPK,TolidDastoorHeader.depopk as HeaderDepoPK,TolidDastoorHeader.productpk as headerProductPK,TolidDastoorHeader.quantity as headerQuantity " +
                            "from TolidDastoorHeader left join products on products.pk = TolidDastoorHeader.productPK left join arz on arz.pk = products.arzPK where date >='" + firstDate + "' and date <= '" + secondDate + "' and TolidDastoorHeader.fpCode = " + fpCode);
                    }
                    else
                    {
                        tbl = MainAction.PublicSelect("select TolidDastoorHeader.btsUniq,arz.name as arzName,products.minForooshPriceArz,products.pk as headerProductPK,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,TolidDastoorHeader.Code as factorCode,TolidDastoorHeader.date as factorDate,TolidDastoorHeader.pk as factorPK,TolidDastoorHeader.depopk as HeaderDepoPK,TolidDastoorHeader.productpk as headerProductPK,TolidDastoorHeader.quantity as headerQuantity " +
                            "from TolidDastoorHeader left join products on products.pk = TolidDastoorHeader.productPK left join arz on arz.pk = products.arzPK where TolidDastoorHeader.date >='" + firstDate + "' and TolidDastoorHeader.date <= '" + secondDate + "' and products.fpCode = " + fpCode + " and " + temp);
                    }
                    if (tbl.Rows.Count > 0)
                    {
                        foreach (DataRow dr in tbl.Rows)
                        {
                            DataRow row = ret.NewRow();
                            string tempType = string.Empty;
                            tempType = "input";
                            row["quantity"] = Convert.ToDecimal(dr["headerQuantity"]);
                            row["productName"] = dr["productName"].ToString();
                            row["productSerial"] = dr["productSerial"].ToString();
                            row["productBarcode"] = dr["productBarcode"].ToString();
                            row["productCode"] = Convert.ToInt64(dr["productCode"]);
                            row["factorPK"] = Convert.ToInt64(dr["factorPK"]);

                            if (dr["minForooshPriceArz"] != null)
                                row["forooshArzPrice"] = Convert.ToDouble(dr["minForooshPriceArz"]);
                            else
                                row["forooshArzPrice"] = 0;

                            if (dr["arzName"] != null)
                                row["arzName"] = dr["arzName"].ToString();
                            else
                                row["arzName"] = string.Empty;
                            row["type"] = tempType;
                            row["factorType"] = "tolidin";
                            row["depo"] = Convert.ToInt64(dr["headerdepoPK"]);
                            row["product"] = Convert.ToInt64(dr["headerproductPK"]);
                            // The tolidin price comes from btsUniq on the header.
                            row["uniqPrice"] = Convert.ToDouble(dr["btsUniq"]);
                            // The date is cut to the day at 00:00:00, and time is taken from
                            // characters 11 to 18 of factorDate. factorDate must therefore be at
                            // least 19 characters long, or Substring throws and the outer catch
                            // ends the build.
                            row["date"] = dr["factorDate"].ToString().Substring(0, 10) + " 00:00:00";
                            row["time"] = dr["factorDate"].ToString().Substring(11, 8);
                            row["realDate"] = dr["factorDate"].ToString();
                            row["code"] = Convert.ToInt64(dr["factorCode"]);
                            row["description"] = "تولید کالای ساخته شده";
                            ret.Rows.Add(row);
                        }
                    }
                    if (!this.allProductsAndDepoesSelected)
                    {
                        temp = "(";
                        for (int i2 = 0; i2 < productsList.Rows.Count; i2++)
                        {
                            if (i2 == 0)
                                temp = temp + " (TolidDastoorBody.productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (TolidDastoorBody.depoPK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                            else
                                temp = temp + " or (TolidDastoorBody.productPK = " + SqlNumber(productsList.Rows[i2]["productPK"]) + " and (TolidDastoorBody.depoPK = " + SqlNumber(productsList.Rows[i2]["depoPK"]) + "))";
                        }
                        temp += ")";
                    }
                    if (this.allProductsAndDepoesSelected)
                    {
                        // Only body rows with accepted = 1 are read, and each row's quantity comes
                        // from TolidDastoorBody.Quantity.
                        tbl = MainAction.PublicSelect("select arz.name as arzName,products.minForooshPriceArz,TolidDastoorBody.Quantity,TolidDastoorHeader.quantity as headerQuantity,TolidDastoorHeader.formuleQuantity,TolidDastoorBody.ProductPK as bodyProductPK,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,TolidDastoorHeader.Code as factorCode,TolidDastoorHeader.date as factorDate,TolidDastoorHeader.pk as factorPK,TolidDastoorBody.depopk as BodyDepoPK,TolidDastoorBody.productpk as BodyProductPK,TolidDastoorBody.finalquantity as BodyQuantity " +
                            "from TolidDastoorHeader inner join TolidDastoorBody on TolidDastoorHeader.pk = TolidDastoorBody.headerPK left join products on products.pk = TolidDastoorBody.productPK left join arz on arz.pk = products.arzPK where TolidDastoorHeader.date >='" + firstDate + "' and TolidDastoorHeader.date <= '" + secondDate + "' and TolidDastoorBody.accepted = 1 and TolidDastoorHeader.fpCode = " + fpCode);
                    }
                    else
                    {
                        tbl = MainAction.PublicSelect("select arz.name as arzName,products.minForooshPriceArz,TolidDastoorBody.Quantity,TolidDastoorHeader.quantity as headerQuantity,TolidDastoorHeader.formuleQuantity,TolidDastoorBody.ProductPK as bodyProductPK,products.code as productCode,products.name as productName,products.serialNo as productSerial,products.barcode as productBarcode,TolidDastoorHeader.Code as factorCode,TolidDastoorHeader.date as factorDate,TolidDastoorHeader.pk as factorPK,TolidDastoorBody.depopk as BodyDepoPK,TolidDastoorBody.productpk as BodyProductPK,TolidDastoorBody.finalquantity as BodyQuantity " +
                            "from TolidDastoorHeader inner join TolidDastoorBody on TolidDastoorHeader.pk = TolidDastoorBody.headerPK left join products on products.pk = TolidDastoorBody.productPK left join arz on arz.pk = products.arzPK where TolidDastoorHeader.date >='" + firstDate + "' and TolidDastoorHeader.date <= '" + secondDate + "' and TolidDastoorBody.accepted = 1 and TolidDastoorHeader.fpCode = " + fpCode + " and " + temp);
                    }
                    if (tbl.Rows.Count > 0)
                    {
                        foreach (DataRow dr in tbl.Rows)
                        {
                            DataRow row = ret.NewRow();
                            string tempType = string.Empty;
                            tempType = "output";
                            row["quantity"] = Convert.ToDecimal(dr["quantity"]);
                            row["productName"] = dr["productName"].ToString();
                            row["productSerial"] = dr["productSerial"].ToString();
                            row["productBarcode"] = dr["productBarcode"].ToString();
                            row["productCode"] = Convert.ToInt64(dr["productCode"]);
                            row["factorPK"] = Convert.ToInt64(dr["factorPK"]);

                            if (dr["minForooshPriceArz"] != null)
                                row["forooshArzPrice"] = Convert.ToDouble(dr["minForooshPriceArz"]);
                            else
                                row["forooshArzPrice"] = 0;

                            if (dr["arzName"] != null)
                                row["arzName"] = dr["arzName"].ToString();
                            else
                                row["arzName"] = string.Empty;
                            row["type"] = tempType;
                            row["factorType"] = "tolidout";
                            row["depo"] = Convert.ToInt64(dr["bodydepoPK"]);
                            row["product"] = Convert.ToInt64(dr["bodyProductPK"]);
                            // tolidout rows carry price 0; the running loop values outputs from
                            // the running average, not from uniqPrice.
                            row["uniqPrice"] = 0;
                            // Unlike tolidin, tolidout keeps the full factorDate as its date.
                            row["date"] = dr["factorDate"].ToString();
                            row["realDate"] = dr["factorDate"].ToString();
                            row["time"] = dr["factorDate"].ToString().Substring(11, 8);
                            row["code"] = Convert.ToInt64(dr["factorCode"]);


                            row["description"] = "مصرف مواد اولیه در تولید";
                            ret.Rows.Add(row);
                        }
                    }
                }
                #endregion

                // A non-empty static sortMode replaces the default order; it is cleared at the end
                // of the try below. The default groups by depo, then product, and within a group
                // orders by date, time, code and then type, where "input" sorts before "output".
                if (sortMode != string.Empty)
                    ret.DefaultView.Sort = sortMode;
                else
                    ret.DefaultView.Sort = "depo,product,Date,time,code,type";

                // ToTable materialises the sorted order. The loop below reads neighbours by index,
                // so it needs this copy rather than the view.
                ret = ret.DefaultView.ToTable(); ;
                // Product and depo of the previous row; comparing them with the current row
                // detects the start of a new group. They are updated at the very end of each
                // iteration.
                Int64 prodPK = 0, depoPK1 = 0;
                // Counts the input and output rows handled in the current group; it stays 0 until
                // the group's first such row is counted.
                int j = 0;
                // Running values for the current product and depo group, reset when the group
                // changes. quantity and totalPrice sum inputs, remainTotal is the net quantity,
                // outRemain sums output quantities, remainShift is the current average price, and
                // totalQuantity mirrors the last realQuantity.
                decimal quantity = 0, totalPrice = 0, remainTotal = 0, outRemain = 0, remainShift = 0, inRemainTotal = 0, totalQuantity;
                totalQuantity = 0;
                for (i = 0; i < ret.Rows.Count; i++)
                {
                    try
                    {

                        // Runs before any branch: an empty realQuantity takes the last running
                        // value. damani and pamani rows keep it within the group, so they do not
                        // change the running quantity.
                        if (ret.Rows[i]["realQuantity"] == DBNull.Value)
                            ret.Rows[i]["realQuantity"] = totalQuantity;
                        try
                        {
                        // First row of a new product or depo group: all running values and j go
                        // back to 0.
                        if (prodPK != Convert.ToInt64(ret.Rows[i]["product"]) || depoPK1 != Convert.ToInt64(ret.Rows[i]["depo"]))
                        {
                            totalQuantity = 0;
                            quantity = 0;
                            totalPrice = 0;
                            remainTotal = 0;
                            outRemain = 0;
                            remainShift = 0;
                            inRemainTotal = 0;
                            j = 0;
                            // btsType is looked up only while it is empty, and the variable is the
                            // parameter itself. The value found for the first group, or "average"
                            // if none, therefore stays for every later group.
                            if (btsType == string.Empty)
                            {
                                btsType = GetBtsType(productsList, ret.Rows[i]["product"].ToString());
                                if (btsType == string.Empty)
                                    btsType = "average";
                            }
                        }
                        // All running columns are computed only under "average"; with another
                        // btsType they stay empty.
                        if (btsType == "average")
                        {
                            if (ret.Rows[i]["type"].ToString() == "input")
                            {
                                // Non-damani inputs raise realQuantity by their quantity within
                                // the group, or start it at their quantity in a new group.
                                if (ret.Rows[i]["factorType"].ToString() != "damani")
                                {
                                    if (i == 0)
                                    {
                                        ret.Rows[i]["realQuantity"] = Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                        totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                    }
                                    else
                                    {
                                        if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                        {
                                            if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                            {
                                                ret.Rows[i]["realQuantity"] = Convert.ToDecimal(ret.Rows[i - 1]["realQuantity"]) + Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                                totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                            }
                                            else
                                            {
                                                ret.Rows[i]["realQuantity"] = Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                                totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                            }
                                        }
                                        else
                                        {
                                            ret.Rows[i]["realQuantity"] = Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                            totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                        }
                                    }
                                }
                                else
                                {
                                    // damani inputs leave the carried realQuantity unchanged
                                    // within the group and reset it to 0 in a new group. On row 0
                                    // they keep the value set above.
                                    if (i != 0)
                                    {
                                        if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                        {
                                            if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                            {
                                            }
                                            else
                                            {
                                                ret.Rows[i]["realQuantity"] = 0;
                                                totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                            }
                                        }
                                        else
                                        {
                                            ret.Rows[i]["realQuantity"] = 0;
                                            totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                        }
                                    }
                                }
                                if (j != 0)
                                {
                                    if (ret.Rows[i - 1]["mandehQuantity"] == DBNull.Value)
                                    {
                                        outRemain = 0;
                                    }
                                }
                                // j is incremented before the mandehQuantity and mandehRemain
                                // tests below. Those tests see j of at least 1 for inputs and
                                // detect a group start by comparing product and depo instead.
                                j++;
                                if (i != 0)
                                {
                                    // When the previous row's mandehQuantity reads "0", the
                                    // running quantity had reached zero, so the input sums
                                    // restart. damani rows keep the current average.
                                    if (ret.Rows[i - 1]["mandehQuantity"].ToString() == "0")
                                    {
                                        quantity = 0;
                                        totalPrice = 0;
                                        if (ret.Rows[i]["factorType"].ToString() != "damani")
                                            remainShift = 0;
                                    }
                                }
                                ret.Rows[i]["inQuantity"] = Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                quantity += Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                // damani quantity counts in quantity and remainTotal but adds no
                                // value to totalPrice.
                                if (ret.Rows[i]["factorType"].ToString() != "damani")
                                    totalPrice += Convert.ToDecimal(ret.Rows[i]["quantity"]) * Convert.ToDecimal(ret.Rows[i]["uniqPrice"]);
                                remainTotal += Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                // bforoosh, tolidin and other non-damani inputs all add uniqPrice
                                // × quantity to inRemainTotal and set inPrice to uniqPrice. damani
                                // rows get inPrice 0 and carry mandehRemain from the previous row
                                // of the group.
                                if (ret.Rows[i]["factorType"].ToString() == "bforoosh")
                                {
                                    if (i != 0)
                                    {
                                        inRemainTotal += Convert.ToDecimal(ret.Rows[i]["uniqprice"]) * (Convert.ToDecimal(ret.Rows[i]["quantity"]));
                                        ret.Rows[i]["inPrice"] = Convert.ToDecimal(ret.Rows[i]["uniqprice"]);
                                    }
                                    else
                                    {
                                        inRemainTotal += Convert.ToDecimal(ret.Rows[i]["uniqprice"]) * (Convert.ToDecimal(ret.Rows[i]["quantity"]));
                                        ret.Rows[i]["inPrice"] = Convert.ToDecimal(ret.Rows[i]["uniqprice"]);
                                    }
                                }
                                else
                                {
                                    if (ret.Rows[i]["factorType"].ToString() == "tolidin")
                                    {
                                        inRemainTotal += Convert.ToDecimal(ret.Rows[i]["uniqPrice"]) * (Convert.ToDecimal(ret.Rows[i]["quantity"]));
                                        ret.Rows[i]["inPrice"] = Convert.ToDecimal(ret.Rows[i]["uniqPrice"]);
                                    }
                                    else
                                    {
                                        if (ret.Rows[i]["factorType"].ToString() != "damani")
                                        {
                                            inRemainTotal += Convert.ToDecimal(ret.Rows[i]["uniqprice"]) * (Convert.ToDecimal(ret.Rows[i]["quantity"]));
                                            ret.Rows[i]["inPrice"] = Convert.ToDecimal(ret.Rows[i]["uniqPrice"]);
                                        }
                                        else//خاص باشه
                                        {
                                            ret.Rows[i]["inPrice"] = 0;
                                            if (i != 0)
                                            {
                                                if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                                {
                                                    if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                    }
                                                    else
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                    }
                                }
                                // resid rows are revalued here, after inRemainTotal took their
                                // stored price but before inRemain is computed, so inRemain uses
                                // the new price. That price is the current average remainShift, or
                                // the product's buyPrice when the average is 0. residcarfix rows
                                // are not revalued.
                                if (ret.Rows[i]["factorType"].ToString() == "resid")
                                {
                                    if (remainShift == 0)
                                    {
                                        // A product missing from prodBuyPrice makes the indexer
                                        // throw. The inner catch swallows it, and the rest of this
                                        // row stays uncomputed.
                                        ret.Rows[i]["inPrice"] = prodBuyPrice[Convert.ToInt64(ret.Rows[i]["product"])];
                                        ret.Rows[i]["uniqPrice"] = prodBuyPrice[Convert.ToInt64(ret.Rows[i]["product"])];
                                    }
                                    else
                                    {
                                        ret.Rows[i]["inPrice"] = remainShift;
                                        ret.Rows[i]["uniqPrice"] = remainShift;
                                    }
                                }
                                // inRemain, the value this row adds, is uniqPrice × quantity for
                                // every input except damani, which adds 0. Example: 5 units at 260
                                // give 1300.
                                if (ret.Rows[i]["factorType"].ToString() == "bforoosh")
                                {
                                    if (i != 0)
                                        ret.Rows[i]["inRemain"] = Convert.ToDecimal(ret.Rows[i]["uniqPrice"]) * Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                    else
                                        ret.Rows[i]["inRemain"] = Convert.ToDecimal(ret.Rows[i]["uniqPrice"]) * Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                }
                                else
                                {
                                    if (ret.Rows[i]["factorType"].ToString() == "tolidin")
                                    {
                                        ret.Rows[i]["inRemain"] = Convert.ToDecimal(ret.Rows[i]["uniqPrice"]) * Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                    }
                                    else
                                    {
                                        if (ret.Rows[i]["factorType"].ToString() != "damani")
                                        {
                                            ret.Rows[i]["inRemain"] = Convert.ToDecimal(ret.Rows[i]["uniqPrice"]) * Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                        }
                                        else//خاص باشه
                                        {
                                            ret.Rows[i]["inRemain"] = 0;
                                            if (i != 0)
                                            {
                                                if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                                {
                                                    if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                    }
                                                    else
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                    }
                                }
                                // Input rows carry no output values.
                                ret.Rows[i]["outQuantity"] = 0;
                                ret.Rows[i]["outPrice"] = 0;
                                ret.Rows[i]["outRemain"] = 0;
                                // mandehQuantity is the group's running quantity, including damani
                                // rows. At the first row of a product or depo it is the quantity
                                // itself; otherwise it is the previous value plus this quantity.
                                if (j != 0)
                                {
                                    if (prodPK != Convert.ToInt64(ret.Rows[i]["product"]))
                                    {
                                        ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i]["Quantity"]);
                                    }
                                    else if (depoPK1 != Convert.ToInt64(ret.Rows[i]["depo"]))
                                    {
                                        ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i]["Quantity"]);
                                    }
                                    else
                                    {
                                        ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehQuantity"]) + Convert.ToDecimal(ret.Rows[i]["Quantity"]);
                                    }
                                }
                                else
                                {
                                    ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i]["Quantity"]);
                                }
                                // mandehRemain is the running value: inRemain at a group start,
                                // otherwise previous mandehRemain plus inRemain. damani rows carry
                                // the previous value unchanged, or 0 at a group start.
                                if (j != 0)
                                {
                                    if (prodPK != Convert.ToInt64(ret.Rows[i]["product"]))
                                    {
                                        if (ret.Rows[i]["factorType"].ToString() != "damani")
                                        {
                                            ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i]["inRemain"]);
                                        }
                                        else//خاص باشه
                                        {
                                            if (i != 0)
                                            {
                                                if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                                {
                                                    if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                    }
                                                    else
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                    }
                                    else if (depoPK1 != Convert.ToInt64(ret.Rows[i]["depo"]))
                                    {
                                        if (ret.Rows[i]["factorType"].ToString() != "damani")
                                        {
                                            ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i]["inRemain"]);
                                        }
                                        else//خاص باشه
                                        {
                                            if (i != 0)
                                            {
                                                if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                                {
                                                    if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                    }
                                                    else
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ret.Rows[i]["factorType"].ToString() != "damani")
                                        {
                                            ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]) + Convert.ToDecimal(ret.Rows[i]["inRemain"]);
                                        }
                                        else//خاص باشه
                                        {
                                            if (i != 0)
                                            {
                                                if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                                {
                                                    if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                    }
                                                    else
                                                    {
                                                        ret.Rows[i]["mandehRemain"] = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (ret.Rows[i]["factorType"].ToString() != "damani")
                                    {
                                        ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i]["inRemain"]);
                                    }
                                    else//خاص باشه
                                    {
                                        if (i != 0)
                                        {
                                            if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                            {
                                                if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                {
                                                    ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                        else
                                        {
                                            ret.Rows[i]["mandehRemain"] = 0;
                                        }
                                    }
                                }
                                // remainShift becomes the new average price. With a zero running
                                // value, it carries the previous row's averagePrice inside the
                                // group and resets otherwise. With a zero running quantity it
                                // resets; otherwise it is the running value divided by
                                // realQuantity.
                                if (Convert.ToDecimal(ret.Rows[i]["mandehRemain"]) == 0)
                                {
                                    if (i == 0)
                                    {
                                        remainShift = 0;
                                        quantity = 0;
                                        totalPrice = 0;
                                    }
                                    else
                                    {
                                        if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                        {
                                            if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                            {
                                                remainShift = Convert.ToDecimal(ret.Rows[i - 1]["averagePrice"]);
                                            }
                                            else
                                            {
                                                remainShift = 0;
                                                quantity = 0;
                                                totalPrice = 0;
                                            }
                                        }
                                        else
                                        {
                                            remainShift = 0;
                                            quantity = 0;
                                            totalPrice = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDouble(ret.Rows[i]["mandehQuantity"]) == 0)
                                    {
                                        remainShift = 0;
                                        quantity = 0;
                                        totalPrice = 0;
                                    }
                                    else
                                    {
                                        // damani inputs leave the average price unchanged.
                                        if (ret.Rows[i]["factorType"].ToString() != "damani")
                                        {
                                            if (i != 0)
                                            {
                                                if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                                {
                                                    if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                    {
                                                        // Example: previous mandehRemain 1000 on
                                                        // realQuantity 10, then 5 units at 260 (inRemain
                                                        // 1300). realQuantity becomes 15 and the average is
                                                        // (1000 + 1300) / 15 = 153.33.
                                                        remainShift = (Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]) + Convert.ToDecimal(ret.Rows[i]["inRemain"])) / Convert.ToDecimal(ret.Rows[i]["realQuantity"]);
                                                    }
                                                    else
                                                    {
                                                        remainShift = Convert.ToDecimal(ret.Rows[i]["inRemain"]) / Convert.ToDecimal(ret.Rows[i]["realQuantity"]);
                                                    }
                                                }
                                                else
                                                {
                                                    remainShift = Convert.ToDecimal(ret.Rows[i]["inRemain"]) / Convert.ToDecimal(ret.Rows[i]["realQuantity"]);
                                                }
                                            }
                                            else
                                            {
                                                // Row 0 has no previous row, so the average comes
                                                // from the sums; for one row this is totalPrice /
                                                // quantity, its own uniqPrice.
                                                remainShift = totalPrice / quantity;
                                            }
                                        }
                                    }
                                }
                                ret.Rows[i]["averagePrice"] = remainShift;
                                ret.Rows[i]["totalMandehQuantity"] = ret.Rows[i]["mandehQuantity"];
                                // outQuantity was set to 0 above, so inputs add nothing to
                                // outRemain.
                                if (ret.Rows[i]["outQuantity"] != null)
                                {
                                    outRemain += Convert.ToDecimal(ret.Rows[i]["outQuantity"]);
                                }

                            }
                            // Outputs lower realQuantity, mandehQuantity and mandehRemain, and are
                            // valued at the running average that applies before them.
                            if (ret.Rows[i]["type"].ToString() == "output")
                            {
                                // Non-pamani outputs lower realQuantity by their quantity, or
                                // start it negative in a new group.
                                if (ret.Rows[i]["factorType"].ToString() != "pamani")
                                {
                                    if (i == 0)
                                    {
                                        ret.Rows[i]["realQuantity"] = -1 * Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                        totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                    }
                                    else
                                    {
                                        if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                        {
                                            if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                            {
                                                ret.Rows[i]["realQuantity"] = Convert.ToDecimal(ret.Rows[i - 1]["realQuantity"]) - Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                                totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                            }
                                            else
                                            {
                                                ret.Rows[i]["realQuantity"] = 0 - Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                                totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                            }
                                        }
                                        else
                                        {
                                            ret.Rows[i]["realQuantity"] = 0 - Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                            totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                        }
                                    }
                                }
                                else
                                {
                                    // pamani outputs leave realQuantity as it was within the group
                                    // and reset it to 0 in a new group.
                                    if (i != 0)
                                    {
                                        if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                        {
                                            if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                            {
                                                ret.Rows[i]["realQuantity"] = Convert.ToDecimal(ret.Rows[i - 1]["realQuantity"]);
                                                totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                            }
                                            else
                                            {
                                                ret.Rows[i]["realQuantity"] = 0;
                                                totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                            }
                                        }
                                        else
                                        {
                                            ret.Rows[i]["realQuantity"] = 0;
                                            totalQuantity = Convert.ToDecimal(ret.Rows[i]["realquantity"]);
                                        }
                                    }
                                }
                                // A DBNull mandehremain on the previous row is filled with the
                                // literal 9999999999, so the Convert.ToDecimal reads of that cell
                                // below get a number; Convert.ToDecimal throws on DBNull.
                                if (i != 0)
                                {
                                    if (ret.Rows[i - 1]["mandehremain"] == DBNull.Value)
                                    {
                                        ret.Rows[i - 1]["mandehremain"] = "9999999999";
                                    }
                                }
                                ret.Rows[i]["inQuantity"] = 0;
                                ret.Rows[i]["inPrice"] = 0;
                                ret.Rows[i]["inRemain"] = 0;
                                ret.Rows[i]["outQuantity"] = Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                // remainTotal nets input and output quantities. When it reaches 0,
                                // the sums are cleared at the end of the iteration.
                                remainTotal -= Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                ret.Rows[i]["averagePrice"] = remainShift;
                                // outPrice is the unit cost applied to this output. It is the
                                // current average at the group's first counted row or after a zero
                                // running value. It is 0 after a zero running quantity or zero
                                // realQuantity. Otherwise it is previous mandehRemain divided by
                                // previous realQuantity; pamani rows use the current average.
                                if (j == 0)
                                {
                                    ret.Rows[i]["outPrice"] = remainShift;
                                }
                                else
                                {
                                    if (Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]) == 0)
                                    {
                                        ret.Rows[i]["outPrice"] = remainShift;
                                    }
                                    else
                                    {
                                        if (ret.Rows[i - 1]["mandehQuantity"].ToString() == "0")
                                        {
                                            ret.Rows[i]["outPrice"] = 0;
                                        }
                                        else
                                        {
                                            if (ret.Rows[i]["factorType"].ToString() != "pamani")
                                            {
                                                if (ret.Rows[i - 1]["realQuantity"].ToString() == "0")
                                                {
                                                    ret.Rows[i]["outPrice"] = 0;
                                                }
                                                else
                                                {
                                                    // Example: previous mandehRemain 2300 and
                                                    // realQuantity 15 give outPrice 153.33. An output of
                                                    // 4 units then gives outRemain 613.33 and
                                                    // mandehRemain 2300 − 613.33 = 1686.67.
                                                    ret.Rows[i]["outPrice"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]) / Convert.ToDecimal(ret.Rows[i - 1]["realQuantity"]);
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["outPrice"] = remainShift;
                                            }
                                        }
                                    }
                                }
                                // pamani outputs take no value out of mandehRemain.
                                if (ret.Rows[i]["factorType"].ToString() != "pamani")
                                {
                                    ret.Rows[i]["outRemain"] = Convert.ToDecimal(ret.Rows[i]["outPrice"]) * Convert.ToDecimal(ret.Rows[i]["quantity"]);
                                }
                                else
                                {
                                    ret.Rows[i]["outRemain"] = 0;
                                }
                                // mandehQuantity after an output: minus the quantity at the
                                // group's first counted row, otherwise the previous value minus
                                // this quantity. If the previous value was 0, the sums and average
                                // restart and averagePrice is written as 0.
                                if (j != 0)
                                {
                                    if (prodPK != Convert.ToInt64(ret.Rows[i]["product"]))
                                        ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i]["Quantity"]);
                                    else
                                        if (depoPK1 != Convert.ToInt64(ret.Rows[i]["depo"]))
                                            ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i]["Quantity"]);
                                        else
                                        {
                                            ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehQuantity"]) - Convert.ToDecimal(ret.Rows[i]["Quantity"]);
                                            if (Convert.ToDouble(ret.Rows[i - 1]["mandehQuantity"]) == 0)
                                            {
                                                quantity = 0;
                                                totalPrice = 0;
                                                remainShift = 0;
                                                ret.Rows[i]["averagePrice"] = remainShift;
                                            }
                                        }
                                }
                                else
                                    ret.Rows[i]["mandehQuantity"] = Convert.ToDecimal(ret.Rows[i]["Quantity"]) * -1;
                                ret.Rows[i]["totalMandehQuantity"] = ret.Rows[i]["mandehQuantity"];
                                if (ret.Rows[i]["outQuantity"] != null)
                                {
                                    outRemain += Convert.ToDecimal(ret.Rows[i]["outQuantity"]);
                                }
                                // mandehRemain after an output: within the group, the previous
                                // value minus the absolute outRemain, while pamani carries it
                                // unchanged. At the group's first counted row it takes inRemain,
                                // which is 0 for outputs.
                                if (j != 0)
                                {
                                    if (ret.Rows[i]["factorType"].ToString() != "pamani")
                                    {
                                        if (prodPK != Convert.ToInt64(ret.Rows[i]["product"]))
                                            ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i]["outRemain"]);
                                        else
                                            if (depoPK1 != Convert.ToInt64(ret.Rows[i]["depo"]))
                                                ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i]["outRemain"]);
                                            else
                                                ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]) - Math.Abs(Convert.ToDecimal(ret.Rows[i]["outRemain"]));

                                    }
                                    else
                                    {
                                        if (i != 0)
                                        {
                                            if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                            {
                                                if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                {
                                                    ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                        else
                                        {
                                            ret.Rows[i]["mandehRemain"] = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    if (ret.Rows[i]["factorType"].ToString() != "pamani")
                                    {
                                        ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i]["inRemain"]);
                                    }
                                    else
                                    {
                                        if (i != 0)
                                        {
                                            if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                            {
                                                if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                {
                                                    ret.Rows[i]["mandehRemain"] = Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]);
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["mandehRemain"] = 0;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["mandehRemain"] = 0;
                                            }
                                        }
                                        else
                                        {
                                            ret.Rows[i]["mandehRemain"] = 0;
                                        }
                                    }
                                }
                                // For outputs, j is counted after the tests above, so a group's
                                // first output still sees j = 0.
                                j++;
                            }
                            // Second averagePrice pass for rows after the first. Inputs following
                            // a zero running value take inRemain / inQuantity; inputs inside the
                            // group take (previous mandehRemain + inRemain) / realQuantity; inputs
                            // starting a group keep remainShift. Outputs copy the previous row's
                            // averagePrice, replacing the remainShift written above.
                            if (i != 0)
                            {
                                if (ret.Rows[i]["type"].ToString() == "input")
                                {
                                    if (ret.Rows[i]["factorType"].ToString() != "pamani")
                                    {
                                        // For damani this gives 0 / quantity; an inQuantity of 0
                                        // throws into the inner catch.
                                        if (Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]) == 0)
                                            ret.Rows[i]["averagePrice"] = Convert.ToDecimal(ret.Rows[i]["inRemain"]) / Convert.ToDecimal(ret.Rows[i]["inQuantity"]);
                                        else
                                        {
                                            if (prodPK == Convert.ToInt64(ret.Rows[i]["product"]))
                                            {
                                                if (depoPK1 == Convert.ToInt64(ret.Rows[i]["depo"]))
                                                {
                                                    ret.Rows[i]["averagePrice"] = (Convert.ToDecimal(ret.Rows[i - 1]["mandehRemain"]) + Convert.ToDecimal(ret.Rows[i]["inRemain"])) / Convert.ToDecimal(ret.Rows[i]["realQuantity"]);
                                                }
                                                else
                                                {
                                                    ret.Rows[i]["averagePrice"] = remainShift;
                                                }
                                            }
                                            else
                                            {
                                                ret.Rows[i]["averagePrice"] = remainShift;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ret.Rows[i]["averagePrice"] = remainShift;
                                    }
                                }
                                if (ret.Rows[i]["type"].ToString() == "output")
                                {
                                    ret.Rows[i]["averagePrice"] = ret.Rows[i - 1]["averagePrice"];
                                }
                            }
                            // totalOutQuantity shows the group's output quantity so far, the sum
                            // kept in outRemain.
                            ret.Rows[i]["totalOutQuantity"] = outRemain;
                            // When the net quantity returns to 0, the input sums restart for the
                            // rows that follow.
                            if (remainTotal == 0)
                            {
                                quantity = 0;
                                totalPrice = 0;
                                inRemainTotal = 0;
                            }

                        }
                        }
                        catch (Exception)
                        { }
                        #region خامی و پامانی
                        // Outside the inner try: damani and pamani rows add to the instance's
                        // amani totals. Input value uses inprice, or averagePrice when inprice is
                        // 0, and output value uses averagePrice. BTSCalc never resets these
                        // totals, so repeated calls on one instance keep adding to them.
                        if (ret.Rows[i]["factorType"].ToString() == "damani" || ret.Rows[i]["factorType"].ToString() == "pamani")
                        {
                            amaniInQuantity += Convert.ToDouble(ret.Rows[i]["inQuantity"]);
                            if (Convert.ToDouble(ret.Rows[i]["inprice"]) == 0)
                            {
                                amaniInPrice += Convert.ToDouble(ret.Rows[i]["inQuantity"]) * Convert.ToDouble(ret.Rows[i]["averagePrice"]);
                            }
                            else
                            {
                                amaniInPrice += Convert.ToDouble(ret.Rows[i]["inQuantity"]) * Convert.ToDouble(ret.Rows[i]["inprice"]);
                            }
                            amaniOutQuantity += Convert.ToDouble(ret.Rows[i]["outQuantity"]);
                            amaniOutPrice += Convert.ToDouble(ret.Rows[i]["outQuantity"]) * Convert.ToDouble(ret.Rows[i]["averagePrice"]);
                        }
                        #endregion
                        // Updated last, so every test in this iteration compared the current row
                        // with the previous row's keys.
                        prodPK = Convert.ToInt64(ret.Rows[i]["product"]);
                        depoPK1 = Convert.ToInt64(ret.Rows[i]["depo"]);
                    }
                    catch (Exception exx)
                    {
                        // An exception here shows the row index and the loop moves on to the next
                        // row.
                        System.Windows.Forms.MessageBox.Show(exx.Message + " | line : " + i);
                    }
                }
                        
                // Clearing sortMode makes a custom sort apply to one BTSCalc call. If the build
                // ends in the outer catch, sortMode keeps its value.
                sortMode = string.Empty;
            }
            catch (Exception ex)
            {
                // Shows the row index the running loop reached, which is 0 if the failure came
                // before it; the partly built ret is still returned.
                System.Windows.Forms.MessageBox.Show(ex.Message + System.Environment.NewLine + i.ToString());
            }
            #endregion
            return ret;
        }
        /// <summary>
        /// Writes a running quantity into mandehQuantity from index onward, for the rows of the
        /// product at index, and stops at the first row of another product. Positive input
        /// quantities are added and positive output quantities subtracted; depo is not considered,
        /// and other types or non-positive quantities leave the balance unchanged. Example: input
        /// 10, output 4, output 8 give 10, 6, -2.
        /// </summary>
        private DataTable MandehGiri(DataTable tbl, int index)
        {
            double mandeh = 0;
            for (int i = index; i < tbl.Rows.Count; i++)
            {
                // The starting row is never compared with its predecessor, so both index 0 and a
                // start in the middle of the table work.
                if (!(i == index) && !(Convert.ToInt64(tbl.Rows[i - 1]["product"]) == Convert.ToInt64(tbl.Rows[i]["product"])))
                {
                    break;
                }
                if (tbl.Rows[i]["type"].ToString() == "input")
                {
                    if (Convert.ToDouble(tbl.Rows[i]["Quantity"]) > 0)
                    {
                        mandeh += Convert.ToDouble(tbl.Rows[i]["Quantity"]);
                    }
                }
                if (tbl.Rows[i]["type"].ToString() == "output")
                {
                    if (Convert.ToDouble(tbl.Rows[i]["Quantity"]) > 0)
                    {
                        mandeh -= Convert.ToDouble(tbl.Rows[i]["Quantity"]);
                    }
                }
                // Every visited row gets the balance, including rows whose type or quantity left
                // it unchanged.
                tbl.Rows[i]["mandehQuantity"] = mandeh;
            }
            return tbl;
        }
        /// <summary>
        /// Finds the first row after index, within the same product, whose factortype can be pulled
        /// forward. Returns 0 when there is none.
        /// </summary>
        private int GetNexInput(DataTable ret, int index)
        {
            int ret2 = 0;
            // The start expression equals index. Row index itself is skipped by the test below,
            // and reaching another product ends the search.
            for (int i = ret.Rows.Count - (ret.Rows.Count - index); i < ret.Rows.Count; i++)
            {
                if (!(i == index))
                {
                    if (!(Convert.ToInt64(ret.Rows[i - 1]["product"]) == Convert.ToInt64(ret.Rows[i]["product"])))
                        break;
                    // Only kharid, bforoosh, tolidin and avaledore rows qualify; resid, damani,
                    // anbartoanbar and other input types are not considered.
                    if (ret.Rows[i]["factortype"].ToString() == "kharid" ||
                        ret.Rows[i]["factortype"].ToString() == "bforoosh" ||
                        ret.Rows[i]["factortype"].ToString() == "tolidin" ||
                        ret.Rows[i]["factortype"].ToString() == "avaledore")
                    {
                        ret2 = i;
                        break;
                    }
                }
            }
            return ret2;
        }

        //getting buy type for average cachulation and DarsadeSood cachulation
        private static string GetBtsType(DataTable productsList, string productPK)
        {
            // Scans every row without stopping, so when a product appears more than once, the last
            // row's btsType wins. The result is empty when the product is absent.
            string ret = string.Empty;
            for (int i = 0; i < productsList.Rows.Count; i++)
            {
                if (productsList.Rows[i]["productPK"].ToString() == productPK)
                    ret = productsList.Rows[i]["btsType"].ToString();
            }
            return ret;
        }


        /// <summary>
        /// Sort expression for the next BTSCalc call; empty means the default depo, product and
        /// date order. It is static, so every BTS instance shares it.
        /// </summary>
        public static string sortMode = string.Empty;

        /// <summary>
        /// Running totals of damani and pamani quantities and values, added to by BTSCalc for as
        /// long as the instance lives.
        /// </summary>
        public double amaniInQuantity = 0;
        public double amaniInPrice = 0;
        public double amaniOutQuantity = 0;
        public double amaniOutPrice = 0;
        public static double ret = 0;

    }
}
