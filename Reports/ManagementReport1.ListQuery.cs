/*
 * Builds the SQL text for a management report from the form's current filter controls, choosing
 * between a per-line listing and a per-invoice summary. A single method reads check boxes,
 * multi-select combo grids, date calendars and text boxes, and turns each active filter into an "
 * and ..." fragment. Within a fragment, the selected values are joined with "or" and wrapped in
 * parentheses. The fragments are joined into one condition string and appended after a fixed WHERE
 * clause. Which of the two SELECT statements is built depends on radioButton5 or radioButton4. The
 * finished string is returned for the caller to run.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using CarFix;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Hesabdari;
using Kharidforoosh;
using MainForm;
using Public;
using Telerik.WinControls.UI;
using UserManagement;
using WindowsFormsControlLibrary1;
using Label = System.Windows.Forms.Label;
using RadioButton = System.Windows.Forms.RadioButton;


namespace Reports
{
    public partial class ManagementReport1 : Form
    {
        /// <summary>
        /// Returns the query text, or an empty string when neither radioButton5 nor radioButton4 is
        /// checked. Every filter string starts empty and stays empty when its control is inactive,
        /// so an inactive filter adds nothing to the WHERE clause. Numeric ids from the combo grids
        /// go into the SQL as long values. Typed text is quoted, with any single quote doubled.
        /// </summary>
        private string CreateListQuery()
        {
            string conditionFactorTypes = string.Empty;

            // The factor-type group starts as a lone "(" of length 1. Once any term has been
            // appended, the length is well above 3. The "Length < 3" tests therefore mean "no term
            // yet": the first checked type is written without "or", and every later one gets an "
            // or" prefix.
            conditionFactorTypes = "(";
            // Each checked box adds one factorType value. For example, with only checkBox8 and
            // checkBox10 checked, the group becomes "( factorHeader.factorType ='kharid' or
            // factorHeader.factorType ='carfix'" before it is closed.
            if (checkBox8.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='kharid'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='kharid'";
            }

            if (checkBox9.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='foroosh'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='foroosh'";
            }

            if (checkBox10.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='carfix'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='carfix'";
            }

            if (checkBox11.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='sandoq'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='sandoq'";
            }

            if (checkBox12.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='bkharid'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='bkharid'";
            }


            if (checkBox13.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='bforoosh'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='bforoosh'";
            }

            if (checkBox14.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='bkhadamatcarfix'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='bkhadamatcarfix'";
            }

            if (checkBox6.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='pishfactorforoosh'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='pishfactorforoosh'";
            }

            if (checkBox7.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='damani'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='damani'";
            }

            if (checkBox8.Checked)
            {
                if (conditionFactorTypes.Length < 3)
                    conditionFactorTypes += " factorHeader.factorType ='pamani'";
                else
                    conditionFactorTypes += " or factorHeader.factorType ='pamani'";
            }

            // Closing the group here means that with no box checked the string is exactly "()",
            // length 2.
            conditionFactorTypes += ")";

            // The "()" case (length 2) is cleared, so an empty type selection adds no condition at
            // all. This leaves every factor type except 'avaledore' in the results, because the
            // WHERE clause always excludes that type.
            if (conditionFactorTypes.Length < 3)
                conditionFactorTypes = string.Empty;

            string listQuery = string.Empty;

            //شرط دوم براي تاريخ
            string conditionDate = string.Empty;
            // The date range always applies, with no check box to turn it off. The time suffixes
            // make both ends inclusive of whole days: from the start of calendar1's date to the
            // last second of calendar2's date. The range is compared as a quoted string built from
            // whatever GetDate returns.
            conditionDate = " and (factorHeader.Date>= '" + calendar1.GetDate() +
                            " 00:00:00'  and factorHeader.Date <= '" + calendar2.GetDate() + " 23:59:59')";

            //شرط کالايي  برای مشتری
            string condition_multiCustomer = string.Empty;
            // This block shows the pattern that every combo-grid filter below repeats. When the
            // grid has no tick, the filter stays empty. Otherwise the selected ids are turned into
            // one parenthesised OR group.
            if (!comboBoxPublic1.GridHasTik())
                condition_multiCustomer = string.Empty;
            else
            {
                // The new list is replaced at once by the one GetSelectedItems returns; only that
                // returned list is read.
                List<long> list = new List<long>();
                list = comboBoxPublic1.GetSelectedItems();
                // With selected ids [5, 9], the loop produces " and (factorHeader.CustomerPK = 5
                // or factorHeader.CustomerPK = 9", and the closing parenthesis is added after the
                // loop.
                for (int i = 0; i < list.Count; i++)
                {
                    // The first id opens the parenthesis and carries the leading " and". Later ids
                    // only add " or" terms, so the whole group joins the WHERE clause as a single
                    // AND operand.
                    if (i == 0)
                    {
                        condition_multiCustomer = " and (factorHeader.CustomerPK = " + list[i];
                    }
                    else
                    {
                        condition_multiCustomer += " or factorHeader.CustomerPK = " + list[i];
                    }
                }
                // If the grid reports a tick but returns an empty list, no "(" was ever written.
                // This check stops a lone ")" from being appended in that case.
                if (condition_multiCustomer != string.Empty)
                {
                    condition_multiCustomer += ")";
                }
            }

            //شرط کالايي  برای نوع بدنه خودرو
            string condition_multiType = string.Empty;
            // The same pattern, applied to carreception.typePK. The car filters refer to the
            // carreception table, which both queries join through factorHeader.carreceptionPK.
            if (!comboBoxPublic5.GridHasTik())
                condition_multiType = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic5.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiType = " and (carreception.typePK = " + list[i];
                    }
                    else
                    {
                        condition_multiType += " or carreception.typePK = " + list[i];
                    }
                }
                if (condition_multiType != string.Empty)
                {
                    condition_multiType += ")";
                }
            }

            //شرط کالايي  برای مارک خودرو
            string condition_multiMark = string.Empty;
            // The same pattern, for carreception.brandPK.
            if (!comboBoxPublic9.GridHasTik())
                condition_multiMark = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic9.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiMark = " and (carreception.brandPK = " + list[i];
                    }
                    else
                    {
                        condition_multiMark += " or carreception.brandPK = " + list[i];
                    }
                }
                if (condition_multiMark != string.Empty)
                {
                    condition_multiMark += ")";
                }
            }

            //شرط کالايي  برای مدل خودرو
            string condition_multiModel = string.Empty;
            // The same pattern, for carreception.modelPK.
            if (!comboBoxPublic10.GridHasTik())
                condition_multiModel = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic10.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiModel = " and (carreception.modelPK = " + list[i];
                    }
                    else
                    {
                        condition_multiModel += " or carreception.modelPK = " + list[i];
                    }
                }
                if (condition_multiModel != string.Empty)
                {
                    condition_multiModel += ")";
                }
            }

            //شرط کالايي  برای کلاس خودرو
            string condition_multiClass = string.Empty;
            // The same pattern, for carreception.classPK.
            if (!comboBoxPublic11.GridHasTik())
                condition_multiClass = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic11.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiClass = " and (carreception.classPK = " + list[i];
                    }
                    else
                    {
                        condition_multiClass += " or carreception.classPK = " + list[i];
                    }
                }
                if (condition_multiClass != string.Empty)
                {
                    condition_multiClass += ")";
                }
            }

            //شرط کالايي  برای تيپ خودرو
            string condition_multiTip = string.Empty;
            // The same pattern, for carreception.tipPK.
            if (!comboBoxPublic12.GridHasTik())
                condition_multiTip = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic12.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiTip = " and (carreception.tipPK = " + list[i];
                    }
                    else
                    {
                        condition_multiTip += " or carreception.tipPK = " + list[i];
                    }
                }
                if (condition_multiTip != string.Empty)
                {
                    condition_multiTip += ")";
                }
            }

            //شرط کالايي  برای رنگ خودرو
            string condition_multiColor = string.Empty;
            // The same pattern, for carreception.colorPK.
            if (!comboBoxPublic13.GridHasTik())
                condition_multiColor = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic13.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiColor = " and (carreception.colorPK = " + list[i];
                    }
                    else
                    {
                        condition_multiColor += " or carreception.colorPK = " + list[i];
                    }
                }
                if (condition_multiColor != string.Empty)
                {
                    condition_multiColor += ")";
                }
            }

            //شرط شماره شاسی
            string condition_textBox1 = string.Empty;
            // The emptiness test looks at the untrimmed text. A box holding only spaces therefore
            // still adds a condition, comparing against the trimmed value ''.
            if (textBox1.Text != string.Empty)
            {
                // Doubling each single quote keeps a typed apostrophe inside the SQL string
                // literal. For example, the input O'Neil becomes 'O''Neil'. The match is exact
                // equality, not a pattern.
                condition_textBox1 = " and carreception.shasiNo = '" + textBox1.Text.Trim().Replace("'", "''") + "'";
            }

            //شرط شماره موتور
            string condition_textBox2 = string.Empty;
            if (textBox2.Text != string.Empty)
            {
                // This uses the same trimming and quote doubling as the chassis-number filter,
                // applied to carreception.motorNo.
                condition_textBox2 = " and carreception.motorNo = '" + textBox2.Text.Trim().Replace("'", "''") + "'";
            }

            //شرط شماره پلاک 
            string condition_textBox3 = string.Empty;
            if (textBox3.Text != string.Empty)
            {
                // One typed plate value is checked against two columns, pelakIran and pelakSayer.
                // The pair is wrapped in parentheses so that the "or" stays inside this filter and
                // does not split the surrounding AND chain.
                condition_textBox3 = " and (carreception.pelakIran = '" + textBox3.Text.Trim().Replace("'", "''") +
                                     "' or carreception.pelakSayer = '" + textBox3.Text.Trim().Replace("'", "''") + "')";
            }

            // Product type filtering depends on the pair checkBox4 and checkBox5. Only a single
            // checked box narrows the results. Both checked or neither checked leave the string
            // empty, so every product type is included.
            string conditionTypeKala = "";
            if (checkBox4.Checked && checkBox5.Checked)
            {
                conditionTypeKala = "";
            }

            if (!checkBox4.Checked && !checkBox5.Checked)
            {
                conditionTypeKala = "";
            }

            // checkBox4 alone keeps only lines whose product has type 1.
            if (checkBox4.Checked && !checkBox5.Checked)
            {
                conditionTypeKala = " and (products.type = 1)";
            }

            // checkBox5 alone keeps only lines whose product has type 2.
            if (!checkBox4.Checked && checkBox5.Checked)
            {
                conditionTypeKala = " and (products.type = 2)";
            }

            //شرط کالايي  برای انبار
            string condition_multiDepo = string.Empty;
            // This combo-grid filter, and the product filter after it, test factorBody columns. In
            // the summary query they therefore decide which body lines are summed, not just which
            // factors appear.
            if (!comboBoxPublic2.GridHasTik())
                condition_multiDepo = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic2.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiDepo = " and (factorBody.Depopk = " + list[i];
                    }
                    else
                    {
                        condition_multiDepo += " or factorBody.Depopk = " + list[i];
                    }
                }
                if (condition_multiDepo != string.Empty)
                {
                    condition_multiDepo += ")";
                }
            }

            //شرط کالايي  برای کالا
            string condition_multiProduct = string.Empty;
            if (!comboBoxPublic3.GridHasTik())
                condition_multiProduct = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic3.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiProduct = " and (factorBody.ProductPK = " + list[i];
                    }
                    else
                    {
                        condition_multiProduct += " or factorBody.ProductPK = " + list[i];
                    }
                }
                if (condition_multiProduct != string.Empty)
                {
                    condition_multiProduct += ")";
                }
            }

            //شرط کالايي  برای برند1
            string condition_multibrand1 = string.Empty;
            // The same pattern, for products.brandPK. products is left-joined, so a body line with
            // no matching product has a null brand and fails any selected brand.
            if (!comboBoxPublic14.GridHasTik())
                condition_multibrand1 = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic14.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multibrand1 = " and (products.brandPK = " + list[i];
                    }
                    else
                    {
                        condition_multibrand1 += " or products.brandPK = " + list[i];
                    }
                }
                if (condition_multibrand1 != string.Empty)
                {
                    condition_multibrand1 += ")";
                }
            }

            //شرط کالايي  برای برند2
            string condition_multibrand2 = string.Empty;
            // The same pattern, for the second brand column, products.brand2PK.
            if (!comboBoxPublic15.GridHasTik())
                condition_multibrand2 = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic15.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multibrand2 = " and (products.brand2PK = " + list[i];
                    }
                    else
                    {
                        condition_multibrand2 += " or products.brand2PK = " + list[i];
                    }
                }
                if (condition_multibrand2 != string.Empty)
                {
                    condition_multibrand2 += ")";
                }
            }

            //شرط کالايي  برای حقيقي و حقوقي
            string condition_multiCustomerHaHo = string.Empty;
            // The selected ids here are not written into the SQL. Each id is mapped to a fixed
            // hahoType value and paired with contacts.type='customer'.
            if (!comboBoxPublic4.GridHasTik())
                condition_multiCustomerHaHo = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic4.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        // The id 1 maps to 'haqiqi' and the id 2 maps to 'hoquqi'. Each term reads
                        // "hahoType = X and type='customer'", and SQL binds "and" tighter than
                        // "or". Selecting both ids therefore gives ( (haqiqi and customer) or
                        // (hoquqi and customer) ).
                        if (list[i] == 1)
                        {
                            condition_multiCustomerHaHo =
                                " and (contacts.hahoType = 'haqiqi' and contacts.type='customer'";
                        }
                        else if (list[i] == 2)
                        {
                            condition_multiCustomerHaHo =
                                " and (contacts.hahoType = 'hoquqi' and contacts.type='customer'";
                        }
                    }
                    else
                    {
                        if (list[i] == 1)
                        {
                            condition_multiCustomerHaHo +=
                                " or contacts.hahoType = 'haqiqi' and contacts.type='customer'";
                        }
                        else if (list[i] == 2)
                        {
                            condition_multiCustomerHaHo +=
                                " or contacts.hahoType = 'hoquqi' and contacts.type='customer'";
                        }
                    }
                }
                // The closing parenthesis is added only when some term was written, which matches
                // the empty-list guard used by the other grids.
                if (condition_multiCustomerHaHo != string.Empty)
                {
                    condition_multiCustomerHaHo += ")";
                }
            }

            //شرط کالايي  برای شهر مشتری
            string condition_multicity = string.Empty;
            // The same pattern, for contacts.cityPK, which is the same column the City join uses.
            if (!comboBoxPublic6.GridHasTik())
                condition_multicity = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic6.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multicity = " and (contacts.cityPK = " + list[i];
                    }
                    else
                    {
                        condition_multicity += " or contacts.cityPK = " + list[i];
                    }
                }
                if (condition_multicity != string.Empty)
                {
                    condition_multicity += ")";
                }
            }

            //شرط کالايي  برای گروه1 مشتری
            string condition_multiCustomerGroup1 = string.Empty;
            // The same pattern, for contacts.group1PK.
            if (!comboBoxPublic7.GridHasTik())
                condition_multiCustomerGroup1 = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic7.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiCustomerGroup1 = " and (contacts.group1PK = " + list[i];
                    }
                    else
                    {
                        condition_multiCustomerGroup1 += " or contacts.group1PK = " + list[i];
                    }
                }
                if (condition_multiCustomerGroup1 != string.Empty)
                {
                    condition_multiCustomerGroup1 += ")";
                }
            }

            //شرط کالايي  برای گروه2 مشتری
            string condition_multiCustomerGroup2 = string.Empty;
            // The same pattern, for contacts.group2PK.
            if (!comboBoxPublic8.GridHasTik())
                condition_multiCustomerGroup2 = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic8.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        condition_multiCustomerGroup2 = " and (contacts.group2PK = " + list[i];
                    }
                    else
                    {
                        condition_multiCustomerGroup2 += " or contacts.group2PK = " + list[i];
                    }
                }
                if (condition_multiCustomerGroup2 != string.Empty)
                {
                    condition_multiCustomerGroup2 += ")";
                }
            }

            //مجموع کل تخفيف خدمت
            string takhfif38 = string.Empty;
            // When checkBox1 is checked, only body lines with a positive takhfifPrice are kept.
            if (checkBox1.Checked == true)
            {
                takhfif38 = " and factorBody.takhfifPrice > 0";
            }

            //مجموع کل تخفيف فاکتور
            string takhfif37 = string.Empty;
            // This tests a header column. When checkBox2 is checked, it keeps or drops whole
            // factors, together with all of their lines.
            if (checkBox2.Checked == true)
            {
                takhfif37 = " and factorHeader.takhfifPriceAll > 0";
            }

            //ارزش افزوده خدمت
            string takhfif39 = string.Empty;
            // When checkBox3 is checked, only body lines with a positive afPrice are kept. In the
            // summary query, the summed afPrice then covers only those lines.
            if (checkBox3.Checked == true)
            {
                takhfif39 = " and factorBody.afPrice > 0";
            }

            //شرط کالايي  برای تکنسين
            string condition_multiTechnician = string.Empty;
            // Technician ids are matched as a prefix of factorBody.visitors rather than by
            // equality.
            if (!comboBoxPublic16.GridHasTik())
                condition_multiTechnician = string.Empty;
            else
            {
                List<long> list = new List<long>();
                list = comboBoxPublic16.GetSelectedItems();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == 0)
                    {
                        // For the id 7, the pattern '7-%' matches any visitors value that begins
                        // with "7-". A value such as "17-..." does not match, because the match
                        // starts at the beginning of the value.
                        condition_multiTechnician = " and (factorBody.visitors like('" + list[i] + "-%') ";
                    }
                    else
                    {
                        condition_multiTechnician += " or factorBody.visitors like('" + list[i] + "-%') ";
                    }
                }
                if (condition_multiTechnician != string.Empty)
                {
                    condition_multiTechnician += ")";
                }
            }

            // The factor-type group is the only fragment without its own leading " and", so it
            // gets one here, and only when it is not empty. The order of the other fragments does
            // not change the result, because they are all joined by AND and each OR group is in
            // parentheses. conditionDate is never empty, so conditionMain always holds at least
            // the date range.
            string conditionMain = (conditionFactorTypes != string.Empty ? " and " + conditionFactorTypes : string.Empty) +
                                   condition_multiCustomer + conditionDate +
                                   condition_multiDepo + condition_multiProduct + condition_multiCustomerHaHo +
                                   condition_multicity + takhfif37 + takhfif38 + takhfif39 +
                                   condition_multiCustomerGroup1 + condition_multiCustomerGroup2 + conditionTypeKala +
                                   condition_multiType + condition_multiMark + condition_multiModel +
                                   condition_multiClass + condition_multiTip + condition_multiColor +
                                   condition_textBox1 + condition_textBox2 + condition_textBox3 +
                                   condition_multibrand1 + condition_multibrand2 + condition_multiTechnician;

            // radioButton5 builds the line-level listing: one row per factorBody line, with its
            // header, customer, product, depot, city and car details.
            if (radioButton5.Checked == true)
            {
                // In this query, factorHeader is the only inner join. contacts, products, Depo,
                // City, carreception and carmodel are left joins, so a line stays in the result
                // even when its related row is missing, with nulls in that row's columns.
                listQuery =
                    "select factorHeader.description as factorDescription,factorHeader.pk as factorPK,factorBody.arzPrice,factorBody.uniqPriceArzi,factorBody.productPK,carreception.shasiNo,carreception.pelakIran,carreception.pelakSayer,carModel.description as modelName,";
                listQuery +=
                    "factorHeader.factorType,factorBody.takhfifType,factorHeader.Code as factorCode,factorHeader.Date as factorDate,factorHeader.takhfifPriceAll,";
                listQuery +=
                    "factorBody.UniqPrice,factorBody.afPrice,contacts.code as contactCode,contacts.haName,contacts.haFamily,contacts.hoName,Products.Code as productCode,";
                listQuery +=
                    " products.Name as productName,products.serialNo,Depo.Code as depoCode,Depo.Name as depoName,depo.pk as depoPK,CONTACTS.pk as contactPK,";
                listQuery += "City.name as cityName,contacts.hahoType,factorBody.bigUnitQuantity,";
                listQuery +=
                    " factorBody.littleUnitQuantity,factorBody.quantity,factorBody.uniqPrice,  factorBody.totalPrice1 ,factorBody.totalPrice2,factorBody.totalPrice3,";
                listQuery +=
                    "factorBody.totalPrice25,factorBody.hazineh,factorBody.afPrice,factorBody.takhfifPrice,factorBody.takhfifType, factorHeader.takhfifPriceAll,";
                listQuery += "factorHeader.takhfifTypeAll ";
                listQuery +=
                    "from factorHeader inner join  factorBody on factorHeader.pk = factorBody.headerCode ";
                listQuery += "left join contacts on contacts.pk = factorHeader.customerPK  ";
                listQuery += "left join products on Products.pk = factorBody.ProductPK  ";
                listQuery += "left join Depo on Depo.pk = factorBody.Depopk ";
                listQuery += "LEFT OUTER JOIN  City ON City.pk = contacts.CityPK";
                // carmodel is reached only through carreception. A factor without a car reception
                // therefore gets a null modelName instead of being dropped.
                listQuery += " left join carreception on carreception.pk = factorHeader.carreceptionPK";
                listQuery += " left join carmodel on carreception.modelPK = carModel.pk ";

                // The fixed clause restricts the query to the current PublicVars.fpCode and
                // excludes the 'avaledore' factor type. Every filter fragment begins with " and",
                // so each one can be appended straight after this clause.
                listQuery = listQuery + " where factorHeader.fpCode = " + PublicVars.fpCode +
                            " and factorHeader.factorType <> 'avaledore'";
                if (conditionMain.Length > 0)
                {
                    listQuery = listQuery + " " + conditionMain;
                }

                // Rows are sorted by factor date and then by factor code, so the lines of one
                // factor stay together within a date.
                listQuery += " order by factorHeader.date,factorHeader.code";
            }

            // radioButton4 builds the factor-level summary: one group per factor, with quantities
            // and the totals from factorBody summed across its lines.
            if (radioButton4.Checked == true)
            {
                // Any column added to this select list without SUM must also be added to the GROUP
                // BY below. Otherwise the query is not a valid grouped query.
                listQuery =
                    "SELECT factorHeader.description as factorDescription,daryaft.takhfifPrice as daryaftTakhfifPrice,pardakht.takhfifPrice as pardakhtTakhfifPrice,daryaft.naqd as daryaftNaqd,daryaft.asnad as daryaftAsnad,daryaft.bankPrice as daryaftBankPrice,pardakht.naqd as pardakhtNaqd,pardakht.asnad2 as pardakhtAsnad2,pardakht.asnad1 as pardakhtAsnad1,pardakht.bankPrice as pardakhtBankPrice,factorHeader.hazinehPrice,pardakht.relatedFactorPK as pardakhtRelatedFactorPK,daryaft.relatedFactorPK as daryaftRelatedFactorPK,factorHeader.tasviyehDate,factorHeader.pk as factorPK,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,carreception.shasiNo,carreception.pelakIran,carreception.pelakSayer,carModel.description as modelName,";
                listQuery +=
                    "FactorHeader.factorType, FactorHeader.code AS factorCode, FactorHeader.date AS factorDate, SUM(FactorBody.afPrice) AS afPrice, ";
                listQuery +=
                    "Contacts.Code AS contactCode, Contacts.HAName, Contacts.HAFamily, Contacts.HOName, Contacts.PK AS contactPK, City.name AS cityName, Contacts.hahoType, ";
                listQuery +=
                    "SUM(FactorBody.quantity) AS quantity, SUM(FactorBody.totalPrice1)AS totalPrice1, SUM(FactorBody.totalPrice2) AS totalPrice2, ";
                listQuery +=
                    "SUM(FactorBody.totalPrice3) AS totalPrice3, SUM(FactorBody.totalPrice25) AS totalPrice25, SUM(FactorBody.hazineh) AS hazineh ";
                listQuery += "FROM FactorHeader ";
                listQuery +=
                    "INNER JOIN FactorBody ON FactorHeader.pk = FactorBody.headerCode ";
                listQuery += "LEFT OUTER JOIN  Contacts ON Contacts.PK = FactorHeader.customerPK ";
                listQuery += "LEFT OUTER JOIN Products ON Products.pk = FactorBody.productPK ";
                listQuery += "LEFT OUTER JOIN  Depo ON Depo.pk = FactorBody.depoPK ";
                listQuery += "LEFT OUTER JOIN City ON City.pk = Contacts.cityPK ";
                listQuery += "LEFT OUTER JOIN  CarReception ON CarReception.pk = FactorHeader.carReceptionPK ";
                listQuery += "LEFT OUTER JOIN CarModel ON CarReception.modelPK = CarModel.pk ";
                // daryaft and pardakht are joined on relatedFactorPK. Their amount columns are
                // listed in the GROUP BY, so each distinct combination of those values forms its
                // own group.
                listQuery += "left join daryaft on factorHeader.pk = daryaft.relatedFactorPK ";
                listQuery += "left join pardakht on factorHeader.pk = pardakht.relatedFactorPK ";
                // The same WHERE clause and filters as the line-level query are used here. They
                // apply before grouping, so filters on factorBody or products shrink the sums
                // rather than removing the factor outright.
                listQuery = listQuery + " where factorHeader.fpCode = " + PublicVars.fpCode +
                            " and factorHeader.factorType <> 'avaledore'";
                if (conditionMain.Length > 0)
                {
                    listQuery = listQuery + " " + conditionMain;
                }

                // This list holds every non-summed column from the select list, including
                // factorHeader.pk. Grouping is therefore at least per factor.
                listQuery +=
                    " GROUP BY factorHeader.description,pardakht.naqd,pardakht.asnad1,pardakht.asnad2,pardakht.bankPrice,pardakht.takhfifPrice,daryaft.takhfifPrice,daryaft.naqd,daryaft.asnad,daryaft.bankPrice,factorHeader.hazinehPrice,pardakht.relatedFactorPK,daryaft.relatedFactorPK,factorHeader.tasviyehDate,FactorHeader.code, FactorHeader.factorType, FactorHeader.date, Contacts.Code, Contacts.HAName, Contacts.HAFamily, Contacts.HOName, Contacts.PK, City.name, Contacts.hahoType ,carreception.shasiNo,carreception.pelakIran,carreception.pelakSayer,carModel.description,factorHeader.takhfifTypeAll,factorHeader.takhfifPriceAll,factorHeader.pk ";
                // The groups are sorted by factor date and code, the same order as the line-level
                // query.
                listQuery += " order by factorHeader.date,factorHeader.code";
            }

            // When neither radio button is checked, this returns the empty string it was
            // initialised with.
            return listQuery;
        }
    }
}
