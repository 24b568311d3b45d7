/*
 * Loads a saved factor into the form when the user picks one in comboBox2, and holds two small
 * helpers that inspect grid columns. The handler first asks before it drops an unsaved new entry.
 * It then runs one query that joins header and body rows with contacts, products and related
 * tables, copies header columns into the form's controls, and builds one grid1 row per body row.
 * Next it enables or disables the toolbar and panels from factorRH records, PrevDateUsers, a
 * previous-date check and a document lock, and adds linked payment or receipt summaries to the
 * status label. It shares form state with other members: status, dontDoActions, headerPK, delPK,
 * deletedRowsPK and the first* fields. The recalculations at the end run only after the grid is
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Public.DBManagement;
using Public;

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Steps run in a fixed order: confirm discarding, reset flags, query, fill the header,
        /// fill the rows, set access, add payment text, then recalculate. The factor key comes from
        /// combo2PK at comboBox2's selected index, so combo2PK must line up item for item with the
        /// combo.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any exception in the reload is reported by the catch at the end, which also clears
            // dontDoActions, though a failure can leave the form half filled.
            try
            {
                // Becomes false only when factorRH rows exist and the user may not edit them. The
                // Conditions block below reads it so that toolStripButton2 stays disabled,
                // although that block otherwise turns the button back on.
                bool HavalehStatus = true;
                #region checking for row count
                // Only an unsaved new entry is guarded. It counts as having content when the grid
                // has more than two rows or the first row's kalapk cell holds a value. With two or
                // fewer rows and an empty first kalapk, the form switches without asking.
                if (status == "new")
                {
                    if (grid1.Rows.Count > 2 || grid1["kalapk", 0].Value != null)
                    {
                        // The Yes branch is empty and falls through to loading. No returns before
                        // any field, flag or grid has been changed.
                        if (MessageBox.Show("شما در حال وارد کردن سند جدید هستید و هنوز ذخیره نکرده اید ، آیا مطمئن هستید که می خواهید لغو کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,
    MessageBoxOptions.RightAlign) == DialogResult.Yes)
                        {
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                #endregion
                // This instance is used later for GetFeaturesName on each row and for GetSanadLock
                // in the Conditions block.
                Class1 c = new Class1();
                // Stays true until near the end so that the grid and combo events raised while
                // fields are filled do not run their own recalculations. It is cleared on the
                // normal path and by the outer catch.
                dontDoActions = true;
                // label21 is reset here for every load. The no-body branch clears its text a
                // second time together with the other labels.
                label21.Tag = "0";
                label21.Text = string.Empty;
                // Set before the data is loaded, so even the no-body branch leaves the form in
                // edit mode. An opened sale shows its line-return tick and quantity.
                status = "edit";
                bforooshM.Visible = bforooshMQuantity.Visible = factorType == "foroosh";
                // Starts as an empty table and is replaced by the result of one of the two queries
                // below.
                DataTable tbl = new DataTable();

                // Emptied so that body keys gathered while editing the previously shown factor do
                // not carry over into this one.
                deletedRowsPK.Clear();
                // This factor type has no unit or warehouse joins. The loop below fills those
                // cells with 0 for it instead of reading columns this query does not return.
                if (factorType == "bkhadamatcarfix")
                {
                    // Both queries filter on fpCode1, factorType and the selected header key. Both
                    // sort by factorBody.radif and then by body pk, so grid rows follow the stored
                    // row number and the body key breaks ties. The aliases such as bodypk,
                    // headerPK and productName are the names the loop below reads.
                    tbl = MainAction.PublicSelect("select * ,factorBody.featurePK as fePK,ProductFeatures.featurePK as featureText,factorBody.tahvil as factorTahvil,contacts.haHometel,contacts.haMobile,contacts.HAHomeAddress,contacts.HAWorkAddress,contacts.HOMainOfficeAddress,contacts.HOMainOfficeeTel,contacts.haNationalCode,contacts.hoEqtesadiCode,factorbody.description as bodydescription ,factorbody.afprice as bodyafprice,factorbody.afpercent as bodyafPercent,contacts.code as contactCode ,factorHeader.pk as headerPK ,arz.name as arzName,arz.pk as arzPK1,products.pk as productPK,products.name as productName,products.code as ProductCode ,products.type as productType,factorbody.pk as bodypk " +
                                                          " FROM FactorHeader INNER JOIN  FactorBody ON FactorHeader.pk = FactorBody.headerCode INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK INNER JOIN  Products ON FactorBody.productPK = Products.pk left join ProductFeatures on ProductFeatures.pk = factorBody.featurePK left join arz on arz.pk = factorBody.arzPK " +
                                                          " where factorHeader.fpCode = " + fpCode1 + " and  factorHeader.factorType = '" + factorType + "' and  factorHeader.pk = " + combo2PK[comboBox2.SelectedIndex] + " order by factorBody.radif,factorBody.pk");
                }
                else
                {
                    // Here ProductsScale and ProductsUnits are inner joins, so a body row whose
                    // unitPK has no matching scale and unit is left out of the result. Depo and
                    // arz are left joins, so a missing warehouse or currency gives null columns
                    // instead.
                    tbl = MainAction.PublicSelect("select *,factorBody.featurePK as fePK,ProductFeatures.featurePK as featureText,factorBody.tahvil as factorTahvil,contacts.haHometel,contacts.haMobile,contacts.haNationalCode,contacts.HAHomeAddress,contacts.HAWorkAddress,contacts.HOMainOfficeAddress,contacts.HOMainOfficeeTel,contacts.hoEqtesadiCode,factorbody.description as bodydescription ,factorbody.afprice as bodyafprice,factorbody.afpercent as bodyafPercent,contacts.code as contactCode ,factorHeader.pk as headerPK ,productsUnits.PK as unitPK ,productsUnits.name as unitName,productsUnits.pk as unitCode,arz.name as arzName,arz.pk as arzPK1,products.pk as productPK,products.name as productName,products.code as ProductCode ,products.type as productType,factorbody.pk as bodypk ,depo.PK as depoPK ,depo.name as depoName,depo.code as depoCode " +
                                                 "FROM FactorHeader INNER JOIN  FactorBody ON FactorHeader.pk = FactorBody.headerCode INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK INNER JOIN  Products ON FactorBody.productPK = Products.pk left join ProductFeatures on ProductFeatures.pk = factorBody.featurePK left JOIN  Depo ON FactorBody.depoPK = Depo.pk INNER JOIN  ProductsScale ON FactorBody.unitPK = ProductsScale.pk INNER JOIN  ProductsUnits ON ProductsScale.littleUnit = ProductsUnits.pk left join arz on arz.pk = factorBody.arzPK " +
                                                 " where factorHeader.fpCode = " + fpCode1 + " and  factorHeader.factorType = '" + factorType + "' and  factorHeader.pk = " + combo2PK[comboBox2.SelectedIndex] + " order by factorBody.radif,factorBody.pk");
                }

                // Set from the combo before the row check so that the payment lookups after the
                // branch still have a key when the factor has no body. The header branch later
                // overwrites it with the queried headerPK, which is the same value because of the
                // where clause.
                headerPK = combo2PK[comboBox2.SelectedIndex];
                if (tbl.Rows.Count > 0)
                {
                    #region SelectData

                    DataTable tblRH = new DataTable();
                    // Any factorRH row for this factor and fiscal code triggers the access check.
                    // When Class1.UserCanEditRH rejects the current user, the header panels,
                    // toolbars and the two buttons are disabled and a notice goes to the status
                    // label.
                    tblRH = MainAction.PublicSelect("select * from factorRH where factorPK = " + headerPK + " and fpCode = " + fpCode1);
                    if (tblRH.Rows.Count > 0)
                    {
                        if (!Class1.UserCanEditRH(PublicVars.userPK))
                        {
                            toolStripStatusLabel1.Text = "این فاکتور از قسمت رسید و حواله صادر شده است ";
                            groupPanel1.Enabled = false;
                            toolStripButton2.Enabled = false;
                            toolStripButton3.Enabled = false;
                            groupPanel2.Enabled = false;
                            toolStrip2.Enabled = false;
                            HavalehStatus = false;
                        }
                        else
                        {
                            // The two enabled branches also set grid1.Enabled back to true. The
                            // rejecting branch leaves grid1's Enabled as it was.
                            toolStripStatusLabel1.Text = string.Empty;
                            groupPanel1.Enabled = true;
                            toolStripButton2.Enabled = true;
                            toolStripButton3.Enabled = true;
                            groupPanel2.Enabled = true;
                            toolStrip2.Enabled = true;
                            grid1.Enabled = true;
                        }
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = string.Empty;
                        groupPanel1.Enabled = true;
                        toolStripButton2.Enabled = true;
                        toolStripButton3.Enabled = true;
                        groupPanel2.Enabled = true;
                        toolStrip2.Enabled = true;
                        grid1.Enabled = true;

                    }
                    // Cleared first, then rebuilt by Class1.MakeStringToShenavar only when the
                    // stored text is neither empty nor "0". Otherwise it stays an empty table.
                    shenavarTbl.Rows.Clear();
                    if (tbl.Rows[0]["shenavar"].ToString() != string.Empty)
                    {
                        if (tbl.Rows[0]["shenavar"].ToString() != "0")
                        {
                            shenavarTbl = Class1.MakeStringToShenavar(tbl.Rows[0]["shenavar"].ToString());
                        }
                    }
                    label7.Tag = "0";


                    // Every header value is read from row 0, because each joined row repeats the
                    // same header columns.
                    residHavalehStatus1 = tbl.Rows[0]["type"].ToString();
                    nTextBox1.Text = tbl.Rows[0]["code"].ToString();
                    // firstFactorNo, firstCustomer and firstCustomerName keep the values as
                    // loaded. Convert.ToInt64 throws on a null code or customerPK, and the outer
                    // catch reports that.
                    firstFactorNo = Convert.ToInt64(tbl.Rows[0]["code"]);
                    firstCustomer = Convert.ToInt64(tbl.Rows[0]["customerPK"]);
                    nTextBox3.Text = tbl.Rows[0]["basecode"].ToString();
                    comboBox1.Tag = tbl.Rows[0]["customerPK"].ToString();
                    // The combo shows contactCode, a dash, then hafamily, haName and hoName
                    // separated by spaces. Its Tag carries the customer key.
                    comboBox1.Text = tbl.Rows[0]["contactCode"].ToString() + " - " + tbl.Rows[0]["hafamily"].ToString() + " " + tbl.Rows[0]["haName"].ToString() + " " + tbl.Rows[0]["hoName"].ToString();
                    firstCustomerName = comboBox1.Text.Trim();
                    calendar2.SetDate(tbl.Rows[0]["date"].ToString());
                    calendar2.Tag = tbl.Rows[0]["time"].ToString();
                    textBox1.Text = tbl.Rows[0]["description"].ToString();
                    textBox4.Text = tbl.Rows[0]["hanationalCode"].ToString();
                    textBox3.Text = tbl.Rows[0]["hoeqtesadiCode"].ToString();
                    // The three address parts are joined with spaces and then trimmed, so empty
                    // leading or trailing parts leave no outer spaces. For example, only
                    // HAWorkAddress "X" gives "  X", which becomes "X". A gap from an empty middle
                    // part is not removed.
                    textBox5.Text = tbl.Rows[0]["HOMainOfficeAddress"].ToString() + " " + tbl.Rows[0]["HAHomeAddress"].ToString() + " " + tbl.Rows[0]["HAWorkAddress"].ToString();
                    textBox5.Text = textBox5.Text.Trim();
                    textBox2.Text = tbl.Rows[0]["HaMobile"].ToString() + " " + tbl.Rows[0]["HaHomeTel"].ToString() + " " + tbl.Rows[0]["HOMainOfficeeTel"].ToString();
                    textBox2.Text = textBox2.Text.Trim();
                    // The stored discount type is used directly as the combo index. A value
                    // outside the item range throws, and the outer catch reports it.
                    comboBox3.SelectedIndex = Convert.ToInt16(tbl.Rows[0]["takhfifTypeAll"]);
                    nTextBox2.Text = tbl.Rows[0]["takhfifPriceAll"].ToString();
                    ashkhasName = tbl.Rows[0]["ashkhasName"].ToString();
                    motoriName = tbl.Rows[0]["motoriName"].ToString();
                    motoriTel = tbl.Rows[0]["motoriTel"].ToString();
                    // Each of the three drop-downs starts at index 0 and moves to the first item
                    // whose Tag string equals the stored value. When nothing matches, index 0
                    // stays. An item with a null Tag throws here.
                    radDropDownList1.SelectedIndex = 0;
                    for (int i = 0; i < radDropDownList1.Items.Count; i++)
                    {
                        if (radDropDownList1.Items[i].Tag.ToString() == tbl.Rows[0]["taxFactorType"].ToString())
                        {
                            radDropDownList1.SelectedIndex = i;
                            break;
                        }
                    }

                    radDropDownList2.SelectedIndex = 0;
                    for (int i = 0; i < radDropDownList2.Items.Count; i++)
                    {
                        if (radDropDownList2.Items[i].Tag.ToString() == tbl.Rows[0]["taxAction"].ToString())
                        {
                            radDropDownList2.SelectedIndex = i;
                            break;
                        }
                    }

                    radDropDownList3.SelectedIndex = 0;
                    for (int i = 0; i < radDropDownList3.Items.Count; i++)
                    {
                        if (radDropDownList3.Items[i].Tag.ToString() == tbl.Rows[0]["smTasviyeh"].ToString())
                        {
                            radDropDownList3.SelectedIndex = i;
                            break;
                        }
                    }

                    // Errors from the settlement date are shown in their own message box and
                    // loading continues. Errors from the other fields go to the outer catch and
                    // stop the load.
                    try
                    {
                        if (tbl.Rows[0]["tasviyehDate"].ToString() != string.Empty)
                        {
                            calendar1.SetDate(tbl.Rows[0]["tasviyehDate"].ToString());
                        }
                        else
                        {
                            calendar1.ClearDate();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                    // Only the text "0" gives false. Any other value, including an empty string
                    // from a null column, gives true.
                    if (tbl.Rows[0]["motoriPardakht"].ToString() == "0")
                    {
                        motoriPardakht = false;
                    }
                    else
                    {
                        motoriPardakht = true;
                    }
                    // Tag keeps the raw stored amount and Text the Class1.money display. comboBox5
                    // below takes hazinehType directly as an index, just as comboBox3 does.
                    label25.Tag = tbl.Rows[0]["hazinehPrice"];
                    label25.Text = Class1.money(tbl.Rows[0]["hazinehPrice"].ToString());
                    comboBox5.SelectedIndex = Convert.ToInt16(tbl.Rows[0]["hazinehType"]);
                    hazinehDescription = tbl.Rows[0]["hazinehDescription"].ToString();
                    nTextBox4.Text = tbl.Rows[0]["hazinehValue"].ToString();
                    uPK = Convert.ToInt64(tbl.Rows[0]["userPK"]);
                    // userPK and headerPK throw on null through Convert.ToInt64, which ends the
                    // load in the outer catch.
                    headerPK = Convert.ToInt64(tbl.Rows[0]["headerPK"]);
                    DataTable tblSharh = new DataTable();
                    // Finds accounting documents of type 4 through 7 in the same fiscal code that
                    // have a body line whose sourcepk is this factor. Only the first row's code
                    // and pk are shown. With no match, the Tag becomes 0 and the text is emptied.
                    tblSharh = MainAction.PublicSelect("select shheader.code,shheader.pk from shheader inner join shbody on shheader.pk= shbody.headerPK where shbody.sourcepk = " + headerPK + " and (shheader.type = 4 or shheader.type = 5 or shheader.type = 6 or shheader.type = 7) and shheader.fpcode = " + fpCode1 + "");
                    if (tblSharh.Rows.Count > 0)
                    {
                        hesabdariCodeTxt.Tag = tblSharh.Rows[0]["pk"].ToString();
                        hesabdariCodeTxt.Text = tblSharh.Rows[0]["code"].ToString();
                    }
                    else
                    {
                        hesabdariCodeTxt.Tag = 0;
                        hesabdariCodeTxt.Text = "";
                    }

                    // The grid is cleared and exactly one row per result row is added at once, so
                    // every cell below can be addressed by index i. delPK is emptied here and
                    // refilled with each loaded body key.
                    grid1.Rows.Clear();
                    grid1.Rows.Add(tbl.Rows.Count);
                    delPK.Clear();


                    for (Int32 i = 0; i < tbl.Rows.Count; i++)
                    {
                        grid1["radif", i].Tag = tbl.Rows[i]["radif"].ToString();
                        grid1["radif", i].Value = tbl.Rows[i]["radif"].ToString();
                        // A tahvil value of "1" ticks the cell and paints the row yellow. Any
                        // other value, including null, unticks it and paints the row white.
                        if (tbl.Rows[i]["tahvil"].ToString() == "1")
                        {
                            grid1["tahvil", i].Value = true;
                            grid1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                        else
                        {
                            grid1["tahvil", i].Value = false;
                            grid1.Rows[i].DefaultCellStyle.BackColor = Color.White; ;
                        }
                        grid1["product", i].Tag = tbl.Rows[i]["productCode"].ToString();
                        grid1["product", i].Value = tbl.Rows[i]["productName"].ToString();
                        grid1["kalaCode", i].Value = tbl.Rows[i]["productCode"].ToString();
                        grid1["serial", i].Value = tbl.Rows[i]["serialno"].ToString();
                        grid1["mostarName", i].Value = tbl.Rows[i]["mostarName"].ToString();
                        grid1["productType", i].Value = tbl.Rows[i]["productType"].ToString();
                        // A null or "0" currency key shows the no-currency text, and any other key
                        // shows arzName. The Tag always gets arzPK1 as a string, which is empty
                        // for null.
                        if (tbl.Rows[i]["arzPK1"] == DBNull.Value)
                        {
                            grid1["arz", i].Value = "بدون ارز";
                        }
                        else
                        {
                            if (tbl.Rows[i]["arzPK1"].ToString() == "0")
                            {
                                grid1["arz", i].Value = "بدون ارز";
                            }
                            else
                            {
                                grid1["arz", i].Value = tbl.Rows[i]["arzName"].ToString();
                            }
                        }
                        grid1["arz", i].Tag = tbl.Rows[i]["arzPK1"].ToString();
                        grid1["visitor", i].Tag = tbl.Rows[i]["visitors"].ToString();


                        // An empty visitors value leaves the cell blank. Otherwise each user from
                        // Class1.GetVisitorsInfo adds "-" followed by that user's name, so users A
                        // and B show as "-A-B".
                        if (tbl.Rows[i]["visitors"].ToString() == string.Empty)
                        {
                            grid1["visitor", i].Value = string.Empty;
                        }
                        else
                        {
                            DataTable tblvisitorinfo = Class1.GetVisitorsInfo(tbl.Rows[i]["visitors"].ToString());
                            string tempvisitor = string.Empty;
                            for (int ii = 0; ii < tblvisitorinfo.Rows.Count; ii++)
                            {
                                tempvisitor = tempvisitor + "-" + Class1.GetUserName(Convert.ToInt64(tblvisitorinfo.Rows[ii]["userPK"]));
                            }
                            grid1["visitor", i].Value = tempvisitor;
                            tblvisitorinfo.Dispose();
                        }
                        grid1["kalaPK", i].Value = tbl.Rows[i]["productPK"].ToString();
                        // The service factor type gets 0 for warehouse, unit and unit key, because
                        // its query selects no depo or unit aliases. Other types show the
                        // warehouse code and name, with the code in the Tag.
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            grid1["depo", i].Tag = 0;
                            grid1["depo", i].Value = 0;
                        }
                        else
                        {
                            grid1["depo", i].Tag = tbl.Rows[i]["depoCode"];
                            grid1["depo", i].Value = tbl.Rows[i]["depoCode"].ToString() + " " + tbl.Rows[i]["depoName"].ToString();
                        }
                        grid1["anbarPK", i].Value = tbl.Rows[i]["depoPK"];
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            grid1["unit", i].Value = 0;
                        }
                        else
                        {
                            grid1["unit", i].Value = tbl.Rows[i]["unitNAme"].ToString();
                        }

                        // As with the other money columns below, the Tag keeps the unformatted
                        // stored value beside the text formatted by Class1.money.
                        grid1["afPrice", i].Tag = tbl.Rows[i]["bodyafPrice"].ToString();
                        grid1["afPrice", i].Value = Class1.money(tbl.Rows[i]["bodyafPrice"].ToString());
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            grid1["unit", i].Tag = 0;
                            grid1["vahedPK", i].Value = 0;
                        }
                        else
                        {
                            grid1["unit", i].Tag = tbl.Rows[i]["unitcode"];
                            grid1["vahedPK", i].Value = tbl.Rows[i]["unitPK"];
                        }

                        grid1["bigUnitQuantity", i].Tag = tbl.Rows[i]["bigUnitQuantity"];
                        grid1["bigUnitQuantity", i].Value = Class1.money(tbl.Rows[i]["bigUnitQuantity"].ToString());
                        grid1["littleUnitQuantity", i].Tag = tbl.Rows[i]["littleUnitQuantity"];
                        grid1["littleUnitQuantity", i].Value = Class1.money(tbl.Rows[i]["littleUnitQuantity"].ToString());
                        grid1["uniqPrice", i].Tag = tbl.Rows[i]["uniqPrice"];
                        grid1["uniqPrice", i].Value = Class1.money(tbl.Rows[i]["uniqPrice"].ToString());
                        grid1["totalPrice1", i].Tag = tbl.Rows[i]["totalPrice1"];
                        grid1["totalPrice1", i].Value = Class1.money(tbl.Rows[i]["totalPrice1"].ToString());

                        grid1["takhfifType", i].Tag = tbl.Rows[i]["takhfifType"].ToString();
                        grid1["takhfifType", i].Value = tbl.Rows[i]["takhfifType"].ToString();
                        grid1["takhfifPrice", i].Tag = tbl.Rows[i]["takhfifPrice"];
                        grid1["takhfifPrice", i].Value = Class1.money(tbl.Rows[i]["takhfifPrice"].ToString());

                        grid1["totalPrice2", i].Tag = tbl.Rows[i]["totalPrice2"];
                        grid1["totalPrice2", i].Value = Class1.money(tbl.Rows[i]["totalPrice2"].ToString());

                        grid1["totalPrice25", i].Tag = tbl.Rows[i]["totalPrice25"];
                        grid1["totalPrice25", i].Value = Class1.money(tbl.Rows[i]["totalPrice25"].ToString());

                        grid1["uniqPriceArzi", i].Tag = tbl.Rows[i]["uniqPriceArzi"];
                        grid1["uniqPriceArzi", i].Value = Class1.money(tbl.Rows[i]["uniqPriceArzi"].ToString());

                        grid1["arzPrice", i].Tag = tbl.Rows[i]["arzPrice"];
                        grid1["arzPrice", i].Value = Class1.money(tbl.Rows[i]["arzPrice"].ToString());

                        grid1["btUniqPrice", i].Tag = tbl.Rows[i]["btUniqPrice"];
                        grid1["btUniqPrice", i].Value = Class1.money(tbl.Rows[i]["btUniqPrice"].ToString());

                        // oldQuantity keeps the quantity as loaded, beside quan, which the user
                        // can change.
                        grid1["quan", i].Value = tbl.Rows[i]["quantity"];
                        grid1["oldQuantity", i].Value = tbl.Rows[i]["quantity"];


                        grid1["user", i].Tag = tbl.Rows[i]["CarFixUserPK"];
                        // A null CarFixUserPK throws in Convert.ToInt64, and the outer catch ends
                        // the load.
                        grid1["user", i].Value = Class1.GetUserName(Convert.ToInt64(tbl.Rows[i]["CarFixUserPK"]));
                        // Only "0" and "1" get a label. Any other af value leaves the cell empty
                        // in the freshly added row.
                        if (tbl.Rows[i]["af"].ToString() == "0")
                        {
                            grid1["af", i].Value = "محاسبه نشود";
                        }
                        if (tbl.Rows[i]["af"].ToString() == "1")
                        {
                            grid1["af", i].Value = "محاسبه شود";
                        }
                        grid1["afpercent", i].Value = tbl.Rows[i]["bodyafPercent"];
                        grid1["afPart1percent", i].Value = tbl.Rows[i]["afPart1percent"];
                        grid1["afPart2percent", i].Value = tbl.Rows[i]["afPart2percent"];

                        grid1["hazineh", i].Tag = tbl.Rows[i]["hazineh"];
                        grid1["hazineh", i].Value = Class1.money(tbl.Rows[i]["hazineh"].ToString());
                        grid1["totalPrice3", i].Tag = tbl.Rows[i]["totalPrice3"];
                        grid1["totalPrice3", i].Value = Class1.money(tbl.Rows[i]["totalPrice3"].ToString());
                        grid1["description", i].Value = tbl.Rows[i]["bodydescription"];
                        grid1["minforooshPrice", i].Value = tbl.Rows[i]["minForooshPrice"];
                        grid1["canSaveZeroPrice", i].Value = tbl.Rows[i]["canSaveZeroPrice"];
                        grid1["feature", i].Tag = tbl.Rows[i]["fePK"];
                        List<String> pk = new List<string>();
                        List<String> featureName = new List<string>();

                        // A non-null feature is passed to GetFeaturesName as a one-item list, and
                        // the first returned name is shown. If that call returns an empty list,
                        // indexing throws into the outer catch.
                        if (!(tbl.Rows[i]["featureText"] == DBNull.Value))
                        {
                            pk.Add(tbl.Rows[i]["featureText"].ToString());
                            featureName = c.GetFeaturesName(pk);
                            grid1["feature", i].Value = featureName[0];
                        }

                        // Only a stored "1" fills these cells: the raw value goes into bForooshM
                        // and the quantity only into the Tag of bForooshMQuantity.
                        if (tbl.Rows[i]["bForooshM"].ToString() == "1")
                        {
                            grid1["bForooshM", i].Value = tbl.Rows[i]["bForooshM"];
                            grid1["bForooshMQuantity", i].Tag = tbl.Rows[i]["bForooshMQuantity"];
                        }

                        grid1["pk", i].Value = tbl.Rows[i]["bodypk"].ToString();
                        // Loaded rows start with edited set to 0, and their body keys go into
                        // delPK.
                        grid1["edited", i].Value = 0;
                        delPK.Add(tbl.Rows[i]["bodypk"].ToString());

                        // A user who lacks either price access right gets the loaded unit price in
                        // mabnaUniqPrice.
                        if (!Class1.HasAccessIUD("forooshmaxprice") || !Class1.HasAccessIUD("forooshminprice"))
                        {
                            grid1["mabnaUniqPrice", i].Value = tbl.Rows[i]["uniqPrice"];
                        }

                    }

                    // tblSharh is disposed here, inside the branch that created it.
                    tblSharh.Dispose();
                }
                else
                {
                    // In the no-body branch, status is already "edit" and headerPK holds the combo
                    // key. The header totals and text fields are cleared and a notice is shown,
                    // and the method goes on to the payment lookup and the Conditions block.
                    grid1.Rows.Clear();
                    label6.Text = "0";
                    label8.Text = "0";
                    label25.Text = "0";
                    label9.Text = "0";
                    label18.Text = string.Empty;
                    label21.Text = string.Empty;
                    label23.Text = string.Empty;
                    comboBox1.Text = string.Empty;
                    calendar1.ClearDate();
                    calendar2.ClearDate();
                    nTextBox1.Text = string.Empty;
                    hesabdariCodeTxt.Text = string.Empty;
                    MessageBox.Show("اطلاعاتی یافت نشد. این فاکتور بدنه ندارد.", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }

                #endregion
                // Stays empty unless one of the two lookups below finds linked documents.
                // tblPardakht starts as an empty table, so the final Dispose call always has an
                // object.
                DataTable tblPardakht = new DataTable();
                MainAction pardakht = new MainAction();
                string pardakhtCode = "";
                // The two type tests do not overlap, so at most one of the two lookups runs. A
                // factor of any other type shows no payment text.
                if (factorType == "kharid" || factorType == "bforoosh")
                {
                    tblPardakht = pardakht.PublicSelectThread("select * from pardakht where relatedFactorPK = " + headerPK + "", PublicVars.publicConString);
                    if (tblPardakht.Rows.Count > 0)
                    {
                        if (tblPardakht.Rows.Count == 1)
                        {
                            pardakhtCode = "سند پرداخت  ";
                        }
                        else
                        {
                            pardakhtCode = "اسناد پرداخت ";
                        }
                        for (Int32 i = 0; i < tblPardakht.Rows.Count; i++)
                        {
                            pardakhtCode = pardakhtCode + " شماره " + tblPardakht.Rows[i]["code"] + " به مبلغ " + Class1.money((Convert.ToDouble(tblPardakht.Rows[i]["asnad1"]) + Convert.ToDouble(tblPardakht.Rows[i]["asnad2"]) + Convert.ToDouble(tblPardakht.Rows[i]["bankPrice"]) +Convert.ToDouble(tblPardakht.Rows[i]["naqd"]) + Convert.ToDouble(tblPardakht.Rows[i]["takhfifPrice"])).ToString()) + " | ";
                        }
                    }
                }
                if (factorType == "foroosh" || factorType == "bkharid")
                {
                    tblPardakht = pardakht.PublicSelectThread("select * from daryaft where relatedFactorPK = " + headerPK + "", PublicVars.publicConString);
                    if (tblPardakht.Rows.Count > 0)
                    {
                        if (tblPardakht.Rows.Count == 1)
                        {
                            pardakhtCode = "سند دریافت  ";
                        }
                        else
                        {
                            pardakhtCode = "اسناد دریافت ";
                        }
                        for (Int32 i = 0; i < tblPardakht.Rows.Count; i++)
                        {
                            // Receipts use one asnad column instead of two. For example, 200 + 0 +
                            // 30 + 10 shows 240, with the same " | " separator after each
                            // document.
                            pardakhtCode = pardakhtCode + " شماره " + tblPardakht.Rows[i]["code"] + " به مبلغ " + Class1.money((Convert.ToDouble(tblPardakht.Rows[i]["asnad"]) + Convert.ToDouble(tblPardakht.Rows[i]["bankPrice"]) + Convert.ToDouble(tblPardakht.Rows[i]["naqd"]) + Convert.ToDouble(tblPardakht.Rows[i]["takhfifPrice"])).ToString()) + " | ";
                        }
                    }
                }
                // Appended to whatever the factorRH check left in the status label, which is
                // either its notice or empty text.
                if (pardakhtCode != string.Empty)
                {
                    toolStripStatusLabel1.Text = toolStripStatusLabel1.Text + pardakhtCode;
                }
                #region Conditions



                try
                {
                    // The toolbar is re-evaluated in order. The two buttons are first set from
                    // HavalehStatus, then the previous-date rule can disable both, and the lock
                    // check comes last, so a locked document always ends with both buttons off.
                    if (HavalehStatus == false)
                    {
                        toolStripButton2.Enabled = false;
                    }
                    else
                    {
                        toolStripButton2.Enabled = true;
                    }
                    toolStripButton3.Enabled = true;
                    DataTable tblPrevUSers = new DataTable();
                    tblPrevUSers = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + fpCode1);
                    // With no PrevDateUsers rows for this fiscal code, no date rule applies.
                    // Otherwise the factor date from calendar2 is converted by
                    // ConvertShamsiDateToMiladiDate and checked against the current user.
                    if (tblPrevUSers.Rows.Count == 0)
                    {
                        if (HavalehStatus == false)
                        {
                            toolStripButton2.Enabled = false;
                        }
                        else
                        {
                            toolStripButton2.Enabled = true;
                        }
                        toolStripButton3.Enabled = true;
                    }
                    else
                    {
                        if (!(Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), PublicVars.userPK)))
                        {
                            toolStripButton2.Enabled = false;
                            toolStripButton3.Enabled = false;
                        }
                    }

                    // A lock reported by GetSanadLock disables both buttons and shows pictureBox1.
                    // Without a lock, pictureBox1 is hidden.
                    if (c.GetSanadLock("factor", headerPK))
                    {
                        toolStripButton2.Enabled = false;
                        toolStripButton3.Enabled = false;
                        pictureBox1.Visible = true;
                    }
                    else
                    {
                        pictureBox1.Visible = false;
                    }

                    tblPrevUSers.Dispose();
                }
                catch
                {
                    // Any failure while the access rules are checked leaves both buttons disabled.
                    toolStripButton2.Enabled = false;
                    toolStripButton3.Enabled = false;
                }

                #endregion

                // CalculateTotalPrice and SetRowNo run while dontDoActions is still true.
                // calcTotalSZ runs only after it has been cleared, and not for the service factor
                // type.
                CalculateTotalPrice();
                status = "edit";
                SetRowNo();
                // Focus goes back to comboBox2 so the user can pick the next factor straight away.
                comboBox2.Focus();
                comboBox2.Select();
                dontDoActions = false;
                if (factorType.ToLower() == "bkhadamatcarfix")
                {
                    
                }
                else
                {
                    calcTotalSZ();
                }
                
                // These tables are disposed only on the normal path. An exception skips these
                // calls.
                tblPardakht.Dispose();
                tbl.Dispose();
            }
            catch (Exception ex)
            {
                // Clearing the flag here keeps later grid and combo events from being blocked.
                // status may already be "edit" and the controls may hold a partial load.
                dontDoActions = false;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Counts the columns whose Visible is true and returns 0 when none are visible.
        /// </summary>
        private static int GetVisibleColumnsCount(DataGridView grid)
        {
            int counts = 0;
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (grid.Columns[i].Visible == true)
                {
                    counts++;
                }
            }
            return counts;
        }

        /// <summary>
        /// Walks the columns in collection order rather than display order and keeps the Index of
        /// the last visible one. It returns 0 both when only column 0 is visible and when no column
        /// is visible.
        /// </summary>
        private static int GetLastVisibleColumnsIndex(DataGridView grid)
        {
            int counts = 0;
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (grid.Columns[i].Visible == true)
                {
                    //last visible columns index
                    counts = grid.Columns[i].Index;
                }
            }
            return counts;
        }






    }
}
