/*
 * Builds a per-product stock movement summary for a date range. One of two SQL queries fetches the
 * invoice lines of seven invoice types for products of type 1 within the current fpCode, sorted by
 * product and then invoice type. GardeshKala walks that sorted result five times, once per
 * movement group, summing quantity and totalPrice2 over each product's matching rows. It hands
 * each sum to SubmitAProductGardeshKala, which finds or creates the product's row in the output
 * table and writes the pair into that group's columns. EscapeSqlText and SqlNumber shape the
 * caller's dates and product keys before they are spliced into the query text.
 */
namespace Reports.Cardex
{
    public partial class Cardex
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal in
        /// GardeshKala's query; null becomes an empty string, so a null date is compared against
        /// ''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a product key into digits for the OR list: the value is converted to text and
        /// parsed as a long, and anything that fails to parse (null, DBNull, text, a fraction such
        /// as 3.5) leaves number at its default 0, so the clause gets productpk = 0 instead of the
        /// raw value.
        /// </summary>
        private static string SqlNumber(object value)
        {
            long number;
            long.TryParse(System.Convert.ToString(value), out number);
            return number.ToString();
        }

        /// <summary>
        /// Merges one product's summed movement into the output table and returns that same table.
        /// The row is found by a linear scan on productPK and appended when absent, so a product
        /// keeps one row however many passes report it. Values are assigned, not added, so a second
        /// call for the same product and column pair replaces the earlier pair.
        /// </summary>
        System.Data.DataTable SubmitAProductGardeshKala(System.Data.DataTable ret, long productPK, string productName, long productCode, string productSerialNo, double quantity, double price, string type)
        {

            // -1 means not found until the scan matches; every row in ret was created below with
            // productPK set, so the Convert.ToInt64 reads a stored long.
            int index = -1;
            for (int i = 0; i < ret.Rows.Count; i++)
            {
                if (System.Convert.ToInt64(ret.Rows[i]["productPK"]) == productPK)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                // Only identity fields are set here; the quantity and price columns stay DBNull
                // until a matching type writes them or GardeshKala's final pass sets them to 0.
                System.Data.DataRow nRow = ret.NewRow();
                // These names differ in letter case from the schema ('productpk' vs 'productPK');
                // DataTable resolves a name case-insensitively when only one column matches, so
                // they write the schema's columns.
                nRow["productpk"] = productPK;
                nRow["productname"] = productName;
                nRow["productcode"] = productCode;
                nRow["serialNo"] = productSerialNo;

                ret.Rows.Add(nRow);
                // Rows.Add appends at the end, so the new row's index is Count - 1.
                index = ret.Rows.Count - 1;
            }

            // A type matching none of these branches leaves the row with only its identity fields
            // written.
            if (type == "kharid")
            {
                ret.Rows[index]["kharidQuantity"] = quantity;
                ret.Rows[index]["kharidprice"] = price;
            }
            // All three types share the foroosh columns; the type passed in is whichever of the
            // three the product's last matching row had.
            if (type == "foroosh" || type == "carfix" || type == "sandoq")
            {
                ret.Rows[index]["forooshQuantity"] = quantity;
                ret.Rows[index]["forooshPrice"] = price;
            }
            if (type == "bforoosh")
            {
                ret.Rows[index]["bforooshQuantity"] = quantity;
                ret.Rows[index]["bforooshPrice"] = price;
            }
            if (type == "bkharid")
            {
                ret.Rows[index]["bkharidQuantity"] = quantity;
                ret.Rows[index]["bkharidPrice"] = price;
            }
            if (type == "avaledore")
            {
                ret.Rows[index]["avaledoreQuantity"] = quantity;
                ret.Rows[index]["avaledorePrice"] = price;
            }
            return ret;
        }

        /// <summary>
        /// Returns one row per product reported by at least one pass, with quantity and price pairs
        /// for kharid, foroosh (including carfix and sandoq), bforoosh, bkharid and avaledore. When
        /// allProducts is false only the keys in the pk column of products are queried, and an
        /// empty products table yields an empty result.
        /// </summary>
        public System.Data.DataTable GardeshKala(string date1, string date2, System.Data.DataTable products, bool allProducts)
        {
            // SubmitAProductGardeshKala and the null-filling pass rely on these column names.
            System.Data.DataTable ret = new System.Data.DataTable();
            ret.Columns.Add("productname", typeof(string));
            ret.Columns.Add("serialNo", typeof(string));
            ret.Columns.Add("productPK", typeof(long));
            ret.Columns.Add("productCode", typeof(long));

            ret.Columns.Add("kharidQuantity", typeof(double));
            ret.Columns.Add("kharidPrice", typeof(double));

            ret.Columns.Add("forooshQuantity", typeof(double));
            ret.Columns.Add("forooshPrice", typeof(double));

            ret.Columns.Add("bforooshQuantity", typeof(double));
            ret.Columns.Add("bforooshPrice", typeof(double));

            ret.Columns.Add("bkharidQuantity", typeof(double));
            ret.Columns.Add("bkharidPrice", typeof(double));

            ret.Columns.Add("avaledoreQuantity", typeof(double));
            ret.Columns.Add("avaledorePrice", typeof(double));
            ret.Columns.Add("type", typeof(string));

            // where stays empty when allProducts is true, since only the filtered query uses it.
            string where = string.Empty;
            if (allProducts == false)
            {
                // For keys 5 and 9 this builds ' (factorBody.productpk = 5 or factorBody.productpk
                // = 9)'. With no rows the clause becomes (1 = 0), which no row satisfies, so the
                // query returns nothing.
                if (products.Rows.Count > 0)
                {
                    where = " (";
                    for (int i = 0; i < products.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            where = where + "factorBody.productpk = " + SqlNumber(products.Rows[i]["pk"]);
                        }
                        else
                        {
                            where = where + " or factorBody.productpk = " + SqlNumber(products.Rows[i]["pk"]);
                        }
                    }
                    where += ")";
                }
                else
                {
                    where = " (1 = 0)";
                }
            }

            System.Data.DataTable result = new System.Data.DataTable();
            Public.DBManagement.MainAction mAction = new Public.DBManagement.MainAction();
            // The two queries differ only in the product filter. Dates go in as quoted text, so
            // factorHeader.date is compared to them by the database, inclusive at both ends. The
            // order by products.pk is what the passes below depend on: all lines of one product
            // are adjacent, so a change of productPK between neighbours marks the end of that
            // product's group.
            if (allProducts)
            {
                result = mAction.PublicSelectThread("select products.pk as productPK,factorHeader.factortype,factorBody.quantity,factorBody.totalPrice2,products.name as productName,products.code as productCode,products.serialNo as productSerialNo from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode inner join products on products.pk = factorBody.productPK where (factorHeader.factortype  = 'foroosh' or factorHeader.factortype = 'kharid' or factorHeader.factortype = 'bforoosh' or factorHeader.factortype = 'bkharid' or factorHeader.factortype = 'carfix' or factorHeader.factortype = 'avaledore' or factorHeader.factortype = 'sandoq') and products.type = 1 and factorHeader.date >= '" + EscapeSqlText(date1) + "' and factorHeader.date <= '" + EscapeSqlText(date2) + "' and factorBody.fpCode = " + Public.PublicVars.fpCode+ " order by products.pk,factorHeader.factortype", Public.PublicVars.publicConString);
            }
            else
            {
                result = mAction.PublicSelectThread("select products.pk as productPK,factorHeader.factortype,factorBody.quantity,factorBody.totalPrice2,products.name as productName,products.code as productCode,products.serialNo as productSerialNo from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode inner join products on products.pk = factorBody.productPK where " + where + " and (factorHeader.factortype  = 'foroosh' or factorHeader.factortype = 'kharid' or factorHeader.factortype = 'bforoosh' or factorHeader.factortype = 'bkharid' or factorHeader.factortype = 'carfix' or factorHeader.factortype = 'avaledore' or factorHeader.factortype = 'sandoq') and products.type = 1 and factorHeader.date >= '" + EscapeSqlText(date1) + "' and factorHeader.date <= '" + EscapeSqlText(date2) + "' and factorBody.fpCode = " + Public.PublicVars.fpCode + " order by products.pk,factorHeader.factortype", Public.PublicVars.publicConString);
            }

            // Five passes follow: kharid, bkharid, bforoosh, avaledore, foroosh. Each reuses
            // allKharidQuantity, allKharidPrice and last for its own group. Because unseen
            // products are appended, ret lists products first seen in the kharid pass in productPK
            // order, then those first seen in later passes.
            if (result.Rows.Count > 0)
            {
                //kharid//////////////////////////////////////////////////////////
                double allKharidQuantity = 0;
                double allKharidPrice = 0;
                // last holds the index of the current product's most recent matching row, or -1
                // when none has matched yet.
                int last = -1;
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    if (i != 0)
                    {
                        // productPK values are compared as text; a change means the previous
                        // product's rows are done, so its sums are flushed before row i is
                        // counted.
                        if (result.Rows[i]["productPK"].ToString() != result.Rows[i - 1]["productPK"].ToString())
                        {
                            if (last != -1)
                            {
                                // Identity and type come from row last rather than i-1, because
                                // the previous product's final row may belong to another group.
                                ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());

                                allKharidQuantity = 0;
                                allKharidPrice = 0;
                                last = -1;
                            }

                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                            last = -1;
                        }
                    }

                    // Example: rows P1 kharid 2/100, P1 kharid 3/150, P2 foroosh 1/50. At i=0 and
                    // 1 the sums grow to 5 and 250 with last=1. At i=2 the product changes, so P1
                    // gets kharidQuantity 5 and kharidPrice 250 and the sums reset.
                    if (result.Rows[i]["factortype"].ToString() == "kharid")
                    {
                        last = i;
                        allKharidQuantity += System.Convert.ToDouble(result.Rows[i]["quantity"]);
                        allKharidPrice += System.Convert.ToDouble(result.Rows[i]["totalPrice2"]);
                    }

                    // The final row has no successor to trigger a flush, so the last product's
                    // sums are submitted here. Unlike the flush on a product change, this one
                    // requires both sums above zero. That check also keeps result.Rows[last] from
                    // being read while last is -1, since both sums are then 0.
                    if (result.Rows.Count - 1 == i)
                    {
                        if (allKharidQuantity > 0 && allKharidPrice > 0)
                        {
                            ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());
                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                        }
                    }
                }
                // If the final-row check failed, for example with a positive quantity and zero
                // price, the sums would otherwise carry into the next pass.
                allKharidQuantity = 0;
                allKharidPrice = 0;
                last = -1;

                //bkharid//////////////////////////////////////////////////////////
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    if (i != 0)
                    {
                        if (result.Rows[i]["productPK"].ToString() != result.Rows[i - 1]["productPK"].ToString())
                        {
                            if (last != -1)
                            {
                                ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());

                                allKharidQuantity = 0;
                                allKharidPrice = 0;
                                last = -1;
                            }

                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                            last = -1;
                        }
                    }

                    // Same walk as the kharid pass; only bkharid rows add to the sums.
                    if (result.Rows[i]["factortype"].ToString() == "bkharid")
                    {
                        last = i;
                        allKharidQuantity += System.Convert.ToDouble(result.Rows[i]["quantity"]);
                        allKharidPrice += System.Convert.ToDouble(result.Rows[i]["totalPrice2"]);
                    }

                    if (result.Rows.Count - 1 == i)
                    {
                        if (allKharidQuantity > 0 && allKharidPrice > 0)
                        {
                            ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());
                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                        }
                    }
                }
                allKharidQuantity = 0;
                allKharidPrice = 0;
                last = -1;

                //bforoosh
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    if (i != 0)
                    {
                        if (result.Rows[i]["productPK"].ToString() != result.Rows[i - 1]["productPK"].ToString())
                        {
                            if (last != -1)
                            {
                                ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());

                                allKharidQuantity = 0;
                                allKharidPrice = 0;
                                last = -1;
                            }

                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                            last = -1;
                        }
                    }

                    // Same walk; only bforoosh rows add to the sums.
                    if (result.Rows[i]["factortype"].ToString() == "bforoosh")
                    {
                        last = i;
                        allKharidQuantity += System.Convert.ToDouble(result.Rows[i]["quantity"]);
                        allKharidPrice += System.Convert.ToDouble(result.Rows[i]["totalPrice2"]);
                    }

                    if (result.Rows.Count - 1 == i)
                    {
                        if (allKharidQuantity > 0 && allKharidPrice > 0)
                        {
                            ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());
                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                        }
                    }
                }
                allKharidQuantity = 0;
                allKharidPrice = 0;
                last = -1;

                //avaledore
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    if (i != 0)
                    {
                        if (result.Rows[i]["productPK"].ToString() != result.Rows[i - 1]["productPK"].ToString())
                        {
                            if (last != -1)
                            {
                                ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());

                                allKharidQuantity = 0;
                                allKharidPrice = 0;
                                last = -1;
                            }

                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                            last = -1;
                        }
                    }

                    // Same walk; only avaledore rows add to the sums.
                    if (result.Rows[i]["factortype"].ToString() == "avaledore")
                    {
                        last = i;
                        allKharidQuantity += System.Convert.ToDouble(result.Rows[i]["quantity"]);
                        allKharidPrice += System.Convert.ToDouble(result.Rows[i]["totalPrice2"]);
                    }

                    if (result.Rows.Count - 1 == i)
                    {
                        if (allKharidQuantity > 0 && allKharidPrice > 0)
                        {
                            ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());
                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                        }
                    }
                }
                allKharidQuantity = 0;
                allKharidPrice = 0;
                last = -1;

                //foroosh
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    if (i != 0)
                    {
                        if (result.Rows[i]["productPK"].ToString() != result.Rows[i - 1]["productPK"].ToString())
                        {
                            if (last != -1)
                            {
                                ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());

                                allKharidQuantity = 0;
                                allKharidPrice = 0;
                                last = -1;
                            }

                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                            last = -1;
                        }
                    }

                    // foroosh, carfix and sandoq rows are summed together into one pair.
                    if (result.Rows[i]["factortype"].ToString() == "foroosh" || result.Rows[i]["factortype"].ToString() == "carfix" || result.Rows[i]["factortype"].ToString() == "sandoq")
                    {
                        last = i;
                        allKharidQuantity += System.Convert.ToDouble(result.Rows[i]["quantity"]);
                        allKharidPrice += System.Convert.ToDouble(result.Rows[i]["totalPrice2"]);
                    }

                    if (result.Rows.Count - 1 == i)
                    {
                        if (allKharidQuantity > 0 && allKharidPrice > 0)
                        {
                            ret = this.SubmitAProductGardeshKala(ret, System.Convert.ToInt64(result.Rows[last]["productPK"]), result.Rows[last]["productName"].ToString(), System.Convert.ToInt64(result.Rows[last]["productCode"]), result.Rows[last]["productSerialNo"].ToString(), allKharidQuantity, allKharidPrice, result.Rows[last]["factortype"].ToString());
                            allKharidQuantity = 0;
                            allKharidPrice = 0;
                        }
                    }
                }
            }

            //replace null value of all rows to 0
            for (int i = 0; i < ret.Columns.Count; i++)
            {
                // Products missing a group keep DBNull in that pair; this pass writes 0 into every
                // DBNull cell except serialNo, so callers can read each quantity and price without
                // a null check.
                for (int h = 0; h < ret.Rows.Count; h++)
                {
                    if (ret.Columns[i].ColumnName != "serialNo")
                    {
                        if (ret.Rows[h][i] == System.DBNull.Value)
                        {
                            ret.Rows[h][i] = 0;
                        }
                    }
                }
            }

            // When the query returned no rows, the table holds only the schema.
            return ret;
        }
    }

}
