/*
 * Loads one saved invoice, picked by the header key held in nTextBox5.Tag, into the form for
 * viewing and editing. GetInfoFactor runs three selects: the header with its customer, the body
 * rows of type 'factor' for grid1, and the body rows of type 'khadamat' for grid2. It copies those
 * values into controls, grids and fields of the partial class such as headerPK, takhfifatPK, delPK
 * and the motori values. It then recalculates the totals and row numbers, and sets whether the
 * save and delete buttons are enabled from the date rules and the lock check.
 * ConvertTakhfifatTblToString does the reverse for discounts and packs takhfifatTbl's keys into
 * the takhPK string.
 */
using System;
using System.Linq;

namespace CarFix
{
    public partial class KhadamatFactor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Any exception in the outer try stops the load where it is and only shows its message.
        /// Controls filled before the failure keep their new values, and the ones after keep their
        /// old values. A DBNull in a field passed to Convert.ToInt16 or Convert.ToInt64 below is
        /// one such case.
        /// </summary>
        private void GetInfoFactor()
        {

         
            try
            {
             
                // c is created here but used only at the end, for the lock check on headerPK.
                Public.Class1 c = new Public.Class1();
                // Per-invoice state from any earlier load is reset before the new invoice is read,
                // so values from it don't carry over.
                residHavalehPK.Clear();
                this.label21.Tag = "0";
                this.label21.Text = string.Empty;
                this.textBox2.Text = string.Empty;
                this.textBox4.Text = string.Empty;
                this.textBox3.Text = string.Empty;
                this.textBox5.Text = string.Empty;
                System.Data.DataTable dt = new System.Data.DataTable();
                deletedRecord.Clear();
                // The header row comes from an inner join to contacts, so a header whose
                // customerPK has no contact row gives no rows at all. In that case the whole fill
                // block below is skipped. All three queries filter on fpCode, factorType and
                // nTextBox5.Tag, not on headerPK.
                dt = Public.DBManagement.MainAction.PublicSelect("select factorHeader.customerpk,factorHeader.userpk,factorHeader.pk as headerPK, contacts.code as contactCode,contacts.hafamily,contacts.haname,contacts.honame,HAHomeTel,HAMobile,HAWorkTel,* FROM FactorHeader inner join contacts on contacts.pk = factorHeader.customerPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and  factorHeader.factorType = '" + factorType + "' and  factorHeader.pk = " + this.nTextBox5.Tag);
                System.Data.DataTable dt1 = new System.Data.DataTable();
                // The inner joins through products, depo, ProductsScale and ProductsUnits drop any
                // body row that is missing one of those matches. The unit name comes from the
                // scale's littleUnit. Ordering by factorBody.pk fixes the order of the grid1 rows.
                dt1 = Public.DBManagement.MainAction.PublicSelect("select *,factorbody.visitors,factorbody.description as bodydescription ,factorbody.afprice as bodyafprice,factorbody.afpercent as bodyafPercent,contacts.code as contactCode ,factorHeader.pk as headerPK ,productsUnits.PK as unitPK ,productsUnits.name as unitName,productsUnits.pk as unitCode,products.pk as productPK,products.name as productName,products.code as ProductCode ,factorbody.pk as bodypk ,depo.PK as depoPK ,depo.name as depoName,depo.code as depoCode FROM FactorHeader INNER JOIN  FactorBody ON FactorHeader.pk = FactorBody.headerCode INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK INNER JOIN  Products ON FactorBody.productPK = Products.pk INNER JOIN  Depo ON FactorBody.depoPK = Depo.pk INNER JOIN  ProductsScale ON FactorBody.unitPK = ProductsScale.pk INNER JOIN  ProductsUnits ON ProductsScale.littleUnit = ProductsUnits.pk  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and  factorBody.recordType = 'factor' and factorHeader.factorType = '" + factorType + "' and  factorHeader.pk = " + this.nTextBox5.Tag + " order by factorBody.pk");
                System.Data.DataTable dt2 = new System.Data.DataTable();
                // Service rows join only products and contacts, so no depo or unit columns exist
                // for grid2.
                dt2 = Public.DBManagement.MainAction.PublicSelect("select *,factorbody.description as bodydescription ,factorbody.afprice as bodyafprice,factorbody.afpercent as bodyafPercent,contacts.code as contactCode ,factorHeader.pk as headerPK ,products.pk as productPK,products.name as productName,products.code as ProductCode ,factorbody.pk as bodypk FROM FactorHeader INNER JOIN  FactorBody ON FactorHeader.pk = FactorBody.headerCode INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK INNER JOIN  Products ON FactorBody.productPK = Products.pk  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and  factorBody.recordType = 'khadamat' and factorHeader.factorType = '" + factorType + "' and  factorHeader.pk = " + this.nTextBox5.Tag + " order by factorBody.pk");

                // A factorPK of zero means no key was set in code, so the key typed into nTextBox5
                // is used. This value matters only until headerPK is reassigned from the header
                // row further down.
                if (factorPK == 0)
                {
                    headerPK = Convert.ToInt64(this.nTextBox5.Tag);
                }
                else
                {
                    headerPK = factorPK;
                }

                if (dt.Rows.Count > 0)
                {
                    // shenavarTbl is rebuilt only when the field is neither empty nor "0".
                    // Otherwise it keeps whatever it held before.
                    if (dt.Rows[0]["shenavar"].ToString() != string.Empty)
                    {
                        if (dt.Rows[0]["shenavar"].ToString() != "0")
                        {
                            shenavarTbl = Public.Class1.MakeStringToShenavar(dt.Rows[0]["shenavar"].ToString());
                        }
                    }

                    System.Data.DataTable tblCarFactorReceptionAssign = new System.Data.DataTable();
                    // The reception link is looked up with the headerPK chosen above. When no row
                    // matches, nTextBox4 keeps its previous text and Tag.
                    tblCarFactorReceptionAssign = Public.DBManagement.MainAction.PublicSelect("select * from CarFactorReceptionAssign inner join carreception on carreception.pk = CarFactorReceptionAssign.receptionPK where factorPK = " + headerPK + " and CarFactorReceptionAssign.fpCode = " + Public.PublicVars.fpCode);
                    if (tblCarFactorReceptionAssign.Rows.Count > 0)
                    {
                        this.nTextBox4.Text = tblCarFactorReceptionAssign.Rows[0]["pCode"].ToString();
                        this.nTextBox4.Tag = tblCarFactorReceptionAssign.Rows[0]["receptionPK"];
                    }

                    this.nTextBox5.Text = dt.Rows[0]["code"].ToString();
                    // The Tag is replaced by the key string from the database, which the grid and
                    // lock steps below depend on.
                    this.nTextBox5.Tag = (dt.Rows[0]["headerpk"].ToString());
                    this.comboBox1.Text = string.Empty;

                    // combo1PK is read with the same index as comboBox1.Items, so it must hold at
                    // least as many entries as the list. The loop doesn't stop at a match, so the
                    // last matching index wins. The Text set after it replaces the item's own
                    // display text.
                    if (comboBox1.Items.Count > 0)
                    {
                        for (int i = 0; i < comboBox1.Items.Count; i++)
                        {
                            if (combo1PK[i].ToString() == dt.Rows[0]["customerPK"].ToString())
                            {
                                comboBox1.SelectedIndex = i;
                                comboBox1.Tag = dt.Rows[0]["customerPK"].ToString();
                                comboBox1.Text = ((dt.Rows[0]["code"].ToString() + " - " + dt.Rows[0]["haFamily"].ToString() + " " + dt.Rows[0]["haName"].ToString() + " " + dt.Rows[0]["hoName"].ToString()).Trim());
                            }
                        }
                    }

                    // takhfifatPK is cleared and then rebuilt from the pk column of takhfifatTbl
                    // after this call. Without the clear, keys from an earlier invoice would
                    // remain.
                    this.ConvertStringToTakhfifatList(dt.Rows[0]["takhfifat"].ToString());

                    takhfifatPK.Rows.Clear();
                    for (int i = 0; i < takhfifatTbl.Rows.Count; i++)
                    {
                        System.Data.DataRow row = takhfifatPK.NewRow();
                        row["pk"] = Convert.ToInt64(takhfifatTbl.Rows[i]["pk"]);
                        takhfifatPK.Rows.Add(row);
                    }
                    // The time is kept only in the calendar's Tag, next to the date.
                    this.calendar2.SetDate(dt.Rows[0]["date"].ToString());
                    this.calendar2.Tag = dt.Rows[0]["time"].ToString();
                    this.textBox1.Text = dt.Rows[0]["description"].ToString();
                    // Mobile, home and work numbers are joined by single spaces and trimmed. With
                    // mobile empty, home "123" and work "456", the result is "123 456".
                    this.textBox5.Text = (dt.Rows[0]["HAMobile"].ToString() + " " + dt.Rows[0]["HAHomeTel"].ToString() + " " + dt.Rows[0]["HAWorkTel"].ToString()).Trim();
                    // The stored number is used directly as the list index, so it must lie inside
                    // comboBox3's item range.
                    this.comboBox3.SelectedIndex = (short)Convert.ToInt16(dt.Rows[0]["takhfifTypeAll"]);

                    this.nTextBox2.Text = dt.Rows[0]["takhfifPriceAll"].ToString();
                    this.comboBox4.SelectedIndex = (short)Convert.ToInt16(dt.Rows[0]["afTypeAll"]);
                    // The header-level af percent and price are kept raw in label Tags for the
                    // later calculations.
                    this.label12.Tag = dt.Rows[0]["afPercent"];
                    this.label11.Tag = dt.Rows[0]["afPrice"];

                    uPK = Convert.ToInt64(dt.Rows[0]["userPK"]);
                    this.label26.Tag = dt.Rows[0]["hazinehPrice"];
                    // The Tag keeps the raw cost value and the Text shows it formatted through
                    // money.
                    this.label26.Text = Public.Class1.money(dt.Rows[0]["hazinehPrice"].ToString());
                    this.comboBox5.SelectedIndex = (short)Convert.ToInt16(dt.Rows[0]["hazinehType"]);
                    hazinehDescription = dt.Rows[0]["hazinehDescription"].ToString();
                    this.nTextBox1.Text = dt.Rows[0]["hazinehValue"].ToString();
                    motoriName = dt.Rows[0]["motoriName"].ToString();
                    motoriTel = dt.Rows[0]["motoriTel"].ToString();
                    // Only the exact text "0" gives false. An empty value or any other number, for
                    // example "2", gives true.
                    if (dt.Rows[0]["motoriPardakht"].ToString() == "0")
                    {
                        motoriPardakht = false;
                    }
                    else
                    {
                        motoriPardakht = true;
                    }

                    // headerPK is taken again from the loaded row, so the sd2Factor lookup and the
                    // lock check use the database key.
                    headerPK = Convert.ToInt64(dt.Rows[0]["headerPK"]);
                    // Each of the three lists falls back to index 0 and then moves to the first
                    // item whose Tag text equals the stored value. A value with no match leaves
                    // the first item selected.
                    radDropDownList1.SelectedIndex = 0;
                    for (int i = 0; i < radDropDownList1.Items.Count; i++)
                    {
                        if ((radDropDownList1.Items[i]).Tag.ToString() == dt.Rows[0]["taxFactorType"].ToString())
                        {
                            radDropDownList1.SelectedIndex = i;
                            break;
                        }
                    }

                    radDropDownList2.SelectedIndex = 0;
                    for (int i = 0; i < radDropDownList2.Items.Count; i++)
                    {
                        if ((radDropDownList2.Items[i]).Tag.ToString() == dt.Rows[0]["taxAction"].ToString())
                        {
                            radDropDownList2.SelectedIndex = i;
                            break;
                        }
                    }

                    radDropDownList3.SelectedIndex = 0;
                    for (int i = 0; i < radDropDownList3.Items.Count; i++)
                    {
                        if ((radDropDownList3.Items[i]).Tag.ToString() == dt.Rows[0]["smTasviyeh"].ToString())
                        {
                            radDropDownList3.SelectedIndex = i;
                            break;
                        }
                    }

                    // Earlier ticks are cleared first. Then each sd2Factor row ticks and colours
                    // yellow the first grid3 row whose pk3 equals its sdPK. Rows with no match are
                    // ignored.
                    this.DeSelectGrid3();
                    System.Data.DataTable tblSDFactor = new System.Data.DataTable();
                    tblSDFactor = Public.DBManagement.MainAction.PublicSelect("select * from sd2Factor where factorPK = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode);
                    if (tblSDFactor.Rows.Count > 0)
                    {
                        for (int rowTblSDFactor = 0; rowTblSDFactor < tblSDFactor.Rows.Count; rowTblSDFactor++)
                        {
                            for (int r = 0; r < this.grid3.Rows.Count; r++)
                            {
                                if (Convert.ToInt64(tblSDFactor.Rows[rowTblSDFactor]["sdPK"]) == Convert.ToInt64(grid3["pk3", r].Value))
                                {
                                    this.grid3["tik3", r].Value = true;
                                    this.grid3["name3", r].Style.BackColor = System.Drawing.Color.Yellow;
                                    break;
                                }
                            }
                        }
                    }




                    // Both grids are emptied and given one blank row for each result row, so the
                    // loops below can fill cells by index. Rows.Add(int) throws for a count below
                    // one, which is why each call is guarded.
                    this.grid1.Rows.Clear();
                    this.grid2.Rows.Clear();
                    if (dt1.Rows.Count > 0)
                    {
                        this.grid1.Rows.Add(dt1.Rows.Count);
                    }
                    if (dt2.Rows.Count > 0)
                    {
                        this.grid2.Rows.Add(dt2.Rows.Count);
                    }


                    // delPK collects the body pk of every loaded row of both grids, starting from
                    // empty.
                    this.delPK.Clear();
                   
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        System.Data.DataTable tblBrand = new System.Data.DataTable();
                        // This runs one brand query for each product row. If no brand is found,
                        // the brand cell stays blank.
                        tblBrand = Public.DBManagement.MainAction.PublicSelect("select brand.name from products inner join brand on brand.pk= products.brandpk where products.pk = " + dt1.Rows[i]["productPK"] + " and products.fpCode = " + Public.PublicVars.fpCode);
                        if (tblBrand.Rows.Count > 0)
                        {
                            this.grid1["brand1", i].Value = tblBrand.Rows[0]["name"].ToString();
                        }

                        // The raw visitors string stays in the Tag, and the Value gets readable
                        // names.
                        this.grid1["visitor", i].Tag = dt1.Rows[i]["visitors"].ToString();

                        if (dt1.Rows[i]["visitors"].ToString() == string.Empty)
                        {

                            this.grid1["visitor", i].Value = string.Empty;
                        }
                        else
                        {
                            System.Data.DataTable tblVisitors = Public.Class1.GetVisitorsInfo(dt1.Rows[i]["visitors"].ToString());
                            string visitor = string.Empty;
                            for (int r = 0; r < tblVisitors.Rows.Count; r++)
                            {
                                // Each name is added with a leading "-". Users A and B give
                                // "-A-B", and a single user gives "-A".
                                visitor = visitor + "-" + Public.Class1.GetUserName(Convert.ToInt64(tblVisitors.Rows[r]["userPK"]));
                            }
                            this.grid1["visitor", i].Value = visitor;
                        }


                        // The checkbox is true only for the text "1". Any other value, empty
                        // included, gives false.
                        if (dt1.Rows[i]["daghi"].ToString() == "1")
                        {

                            this.grid1["daghi", i].Value = true;
                        }
                        else
                        {
                            this.grid1["daghi", i].Value = false;
                        }
                            this.grid1["product", i].Value = dt1.Rows[i]["productName"].ToString();
                            this.grid1["product", i].Tag = dt1.Rows[i]["productCode"].ToString();
                            this.grid1["serial", i].Value = dt1.Rows[i]["serialNo"].ToString();
                            this.grid1["kalaPK", i].Value = dt1.Rows[i]["productPK"].ToString();

                            this.grid1["depo", i].Value = dt1.Rows[i]["depoName"].ToString();
                            // The depo code goes in the Tag of the depo cell, while the depo key
                            // goes in the anbarPK column.
                            this.grid1["depo", i].Tag = dt1.Rows[i]["depoCode"];
                            this.grid1["anbarPK", i].Value = dt1.Rows[i]["depoPK"];

                            this.grid1["unit", i].Value = dt1.Rows[i]["unitNAme"].ToString();
                            this.grid1["afPrice", i].Tag = dt1.Rows[i]["bodyafPrice"].ToString();
                            this.grid1["afPrice", i].Value = Public.Class1.money(dt1.Rows[i]["bodyafPrice"].ToString());
                            this.grid1["unit", i].Tag = dt1.Rows[i]["unitcode"];
                            this.grid1["vahedPK", i].Value = (dt1.Rows[i]["unitPK"]);
                            this.grid1["bigUnitQuantity", i].Tag = dt1.Rows[i]["bigUnitQuantity"];
                            this.grid1["bigUnitQuantity", i].Value = Public.Class1.money(dt1.Rows[i]["bigUnitQuantity"].ToString());
                            this.grid1["littleUnitQuantity", i].Tag = dt1.Rows[i]["littleUnitQuantity"];
                            this.grid1["littleUnitQuantity", i].Value = Public.Class1.money(dt1.Rows[i]["littleUnitQuantity"].ToString());
                            this.grid1["uniqPrice", i].Tag = dt1.Rows[i]["uniqPrice"];
                            this.grid1["uniqPrice", i].Value = Public.Class1.money(dt1.Rows[i]["uniqPrice"].ToString());
                            this.grid1["totalPrice1", i].Tag =dt1.Rows[i]["totalPrice1"];
                            this.grid1["totalPrice1", i].Value = Public.Class1.money(dt1.Rows[i]["totalPrice1"].ToString());
                            this.grid1["takhfifType", i].Value = dt1.Rows[i]["takhfifType"].ToString();
                            this.grid1["takhfifType", i].Tag = dt1.Rows[i]["takhfifType"].ToString();
                            this.grid1["takhfifPrice", i].Tag = (dt1.Rows[i]["takhfifPrice"]);
                            this.grid1["takhfifPrice", i].Value = Public.Class1.money(dt1.Rows[i]["takhfifPrice"].ToString());
                            this.grid1["takhfifat", i].Tag = (dt1.Rows[i]["takhfifat"]);
                            // The display value is formatted from the Tag set on the line before,
                            // so the two always match.
                            this.grid1["takhfifat", i].Value = Public.Class1.money(this.grid1["takhfifat", i].Tag.ToString());
                            this.grid1["totalPrice23", i].Tag = (dt1.Rows[i]["totalPrice23"]);
                            this.grid1["totalPrice23", i].Value = Public.Class1.money(this.grid1["totalPrice23", i].Tag.ToString());
                            this.grid1["takhfifatPercent", i].Value = dt1.Rows[i]["takhfifatPercent"].ToString();
                            this.grid1["totalPrice2", i].Tag = dt1.Rows[i]["totalPrice2"];
                            this.grid1["totalPrice2", i].Value = Public.Class1.money(dt1.Rows[i]["totalPrice2"].ToString());
                            this.grid1["quan", i].Value = (dt1.Rows[i]["quantity"]);

                            // Only the values 0 and 1 each get one of the two fixed labels. Any
                            // other value leaves the cell as the blank new row had it.
                            if ((dt1.Rows[i]["af"]).ToString() == "0")
                            {
                                this.grid1["af", i].Value = "محاسبه نشود";
                            }
                            if ((dt1.Rows[i]["af"]).ToString() == "1")
                            {

                                this.grid1["af", i].Value = "محاسبه شود";
                            }

                            this.grid1["afpercent", i].Value = (dt1.Rows[i]["bodyafPercent"]);
                            this.grid1["totalPrice3", i].Tag = dt1.Rows[i]["totalPrice3"];
                            this.grid1["totalPrice3", i].Value = Public.Class1.money(dt1.Rows[i]["totalPrice3"].ToString());
                            this.grid1["description", i].Value = dt1.Rows[i]["bodydescription"];
                            this.grid1["mostarName", i].Value = dt1.Rows[i]["mostarName"];
                            this.grid1["mostarName", i].Tag = dt1.Rows[i]["mostarPK"];
                            this.grid1["minForooshPrice", i].Value = dt1.Rows[i]["minForooshPrice"];
                            // The bForooshM cells are filled only when the flag is "1". Otherwise
                            // they stay empty.
                            if (dt1.Rows[i]["bForooshM"].ToString() == "1")
                            {
                                this.grid1["bForooshM", i].Value = dt1.Rows[i]["bForooshM"];
                                this.grid1["bForooshMQuantity", i].Tag = dt1.Rows[i]["bForooshMQuantity"];
                            }
                            this.grid1["canSaveZeroPrice", i].Value = dt1.Rows[i]["canSaveZeroPrice"];
                            this.grid1["pk", i].Value = (dt1.Rows[i]["bodypk"].ToString());
                            // Loaded rows start with edited set to 0, which sets them apart from
                            // rows the user changes later.
                            this.grid1["edited", i].Value = (0);
                            this.delPK.Add(dt1.Rows[i]["bodypk"].ToString());
                            // The base unit price is copied when the user lacks either of the two
                            // price rights. A user with both rights leaves the cell empty.
                            if (!Public.Class1.HasAccessIUD("forooshmaxprice") || !Public.Class1.HasAccessIUD("forooshminprice"))
                            {
                                this.grid1["mabnaUniqPrice", i].Value = dt1.Rows[i]["uniqPrice"];
                            }
                        }



                        // This loop runs only when a header row was found. It fills grid2 by index
                        // like grid1, but without brand, visitor, depo or unit cells.
                        for (int i = 0; i < dt2.Rows.Count; i++)
                        {
                            this.grid2["product1", i].Value = dt2.Rows[i]["productName"].ToString();
                            this.grid2["product1", i].Tag = dt2.Rows[i]["productCode"].ToString();
                            this.grid2["kalaPK1", i].Value = dt2.Rows[i]["productPK"].ToString();
                            this.grid2["afPrice1", i].Tag = dt2.Rows[i]["bodyafPrice"].ToString();
                            this.grid2["afPrice1", i].Value = Public.Class1.money(dt2.Rows[i]["bodyafPrice"].ToString());
                            this.grid2["littleUnitQuantity1", i].Tag = dt2.Rows[i]["littleUnitQuantity"];
                            this.grid2["littleUnitQuantity1", i].Value = Public.Class1.money(dt2.Rows[i]["littleUnitQuantity"].ToString());
                            this.grid2["uniqPrice1", i].Tag = dt2.Rows[i]["uniqPrice"];
                            this.grid2["uniqPrice1", i].Value = Public.Class1.money(dt2.Rows[i]["uniqPrice"].ToString());
                            this.grid2["totalPrice1_1", i].Tag = dt2.Rows[i]["totalPrice1"];
                            this.grid2["totalPrice1_1", i].Value = Public.Class1.money(dt2.Rows[i]["totalPrice1"].ToString());
                            this.grid2["takhfifType1", i].Tag = dt2.Rows[i]["takhfifType"].ToString();
                            this.grid2["takhfifType1", i].Value = dt2.Rows[i]["takhfifType"].ToString();
                            this.grid2["takhfifPrice1", i].Tag = (dt2.Rows[i]["takhfifPrice"]);
                            this.grid2["takhfifPrice1", i].Value = Public.Class1.money(dt2.Rows[i]["takhfifPrice"].ToString());
                            this.grid2["totalPrice2_1", i].Tag = dt2.Rows[i]["totalPrice2"];
                            this.grid2["totalPrice2_1", i].Value = Public.Class1.money(dt2.Rows[i]["totalPrice2"].ToString());
                            this.grid2["takhfifat1", i].Tag = (dt2.Rows[i]["takhfifat"]);
                            this.grid2["takhfifat1", i].Value = Public.Class1.money(this.grid2["takhfifat1", i].Tag.ToString());
                            this.grid2["totalPrice23_1", i].Tag = (dt2.Rows[i]["totalPrice23"]);
                            this.grid2["totalPrice23_1", i].Value = Public.Class1.money(this.grid2["totalPrice23_1", i].Tag.ToString());
                            this.grid2["takhfifatPercent1", i].Value =(dt2.Rows[i]["takhfifatpERCENT"].ToString());
                            this.grid2["quan1", i].Value = (dt2.Rows[i]["quantity"]);

                            // As in grid1, the bForooshM values are copied only when the flag is
                            // "1".
                            if (dt2.Rows[i]["bForooshM"].ToString() == "1")
                            {
                                this.grid2["bForooshM1", i].Value = dt2.Rows[i]["bForooshM"];
                                this.grid2["bForooshMQuantity1", i].Tag = dt2.Rows[i]["bForooshMQuantity"];
                            }
                            if ((dt2.Rows[i]["af"]).ToString() == "0")
                            {
                                this.grid2["af1", i].Value = "محاسبه نشود";
                            }
                            if ((dt2.Rows[i]["af"]).ToString() == "1")
                            {
                                this.grid2["af1", i].Value = "محاسبه شود";
                            }

                            this.grid2["afpercent1", i].Value = (dt2.Rows[i]["bodyafPercent"]);
                            this.grid2["totalPrice3_1", i].Tag = dt2.Rows[i]["totalPrice3"];
                            this.grid2["totalPrice3_1", i].Value = Public.Class1.money(dt2.Rows[i]["totalPrice3"].ToString());
                            this.grid2["description1", i].Value = dt2.Rows[i]["bodydescription"];

                        System.Data.DataTable tblUsers = new System.Data.DataTable();
                        // This runs one user query for each service row. When no user matches
                        // carfixUserPK, the repairer cell and both percent cells are set to 0, and
                        // the Tag is set to 0 in place of the stored key.
                        tblUsers = Public.DBManagement.MainAction.PublicSelect("select name ,family from users where pk = " + dt2.Rows[i]["carfixUserPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                        if (tblUsers.Rows.Count < 1)
                        {
                            this.grid2["tamirkar", i].Value = 0;
                            this.grid2["tamirkar", i].Tag = (0);
                            this.grid2["sherkatPercent", i].Value = 0;
                            this.grid2["tamirkarPercent", i].Value = 0;
                        }
                        else
                        {
                            this.grid2["tamirkar", i].Value = (tblUsers.Rows[0]["family"] + " " + tblUsers.Rows[0]["name"]).Trim();
                            this.grid2["tamirkar", i].Tag = dt2.Rows[i]["carfixUserPK"];
                            this.grid2["sherkatPercent", i].Value = dt2.Rows[i]["carfixSherkatPercent"];
                            this.grid2["tamirkarPercent", i].Value = dt2.Rows[i]["carfixTamirkarPercent"];
                        }
                        
                          
                            this.grid2["pk1", i].Value = dt2.Rows[i]["bodypk"].ToString();
                            this.grid2["edited1", i].Value =0;
                            // Service row keys go into the same delPK list as the product rows.
                            this.delPK.Add(dt2.Rows[i]["bodypk"].ToString());
                        }
                    // CalcTakhfifat runs only when a header was loaded. The four calls after it
                    // run either way, over whatever rows the grids hold.
                    this.CalcTakhfifat();
                }
                this.CalculateTotalPrice();
                this.SetRowNo();
                this.SetRowNo2();
                this.totalPriceGrid1TotalPrice3();
                
                // Both buttons are enabled first. They are turned off only when PrevDateUsers has
                // rows for this fpCode and the user may not change this date. If the check throws,
                // the empty catch leaves them enabled.
                try
                {
                    this.toolStripButton2.Enabled = true;
                    this.toolStripButton3.Enabled = true;
                    System.Data.DataTable tblCheckCanModifyPreviousDate = new System.Data.DataTable();
                    tblCheckCanModifyPreviousDate = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);
                    if (tblCheckCanModifyPreviousDate.Rows.Count == 0)
                    {
                        this.toolStripButton2.Enabled = true;
                        this.toolStripButton3.Enabled = true;
                    }
                    else
                    {
                        // The calendar's Shamsi date is converted to Miladi before the permission
                        // check with the current userPK.
                        if (Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(this.calendar2.GetDate()), Public.PublicVars.userPK) == false)
                        {
                            this.toolStripButton2.Enabled = false;
                            this.toolStripButton3.Enabled = false;
                        }
                    }
                }
                catch
                { }

                // The lock check runs last, so a locked invoice disables both buttons whatever the
                // date check decided, and pictureBox1 shows the lock.
                if (c.GetSanadLock("factor", headerPK))
                {
                    this.toolStripButton2.Enabled = false;
                    this.toolStripButton3.Enabled = false;
                    this.pictureBox1.Visible = true;
                }
                else
                {
                    this.pictureBox1.Visible = false;
                }
            }
            catch (Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Each discount key is wrapped in "%" on both sides and joined with no separator. Keys 3
        /// and 12 give "%3%%12%", and an empty takhfifatTbl leaves takhPK empty.
        /// </summary>
        private void ConvertTakhfifatTblToString()
        {
            this.takhPK = string.Empty;
            int rtakh = 0;
            for (rtakh = 0; rtakh < this.takhfifatTbl.Rows.Count; rtakh++)
            {
                this.takhPK = this.takhPK + "%" + this.takhfifatTbl.Rows[rtakh]["pk"].ToString() + "%";
            }
        }
    }
}
