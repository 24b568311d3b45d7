/*
 * Loads one saved invoice, picked in comboBox2, into the form for editing, and updates a per-depot
 * stock balance. The handler reads the invoice lines from a
 * FactorHeader/FactorBody/Contacts/Products join, then reads side tables keyed by the same header
 * key (factorRH, CylaNoFactorExtraItems, cylanoFactorHeader, imageGallery, cylanoFactorBody). It
 * fills the header controls, grid1, grid3 and the picture boxes, then recalculates totals. While
 * it runs, the shared dontDoActions flag is raised, status is set to "edit", and headerPK, delPK,
 * deletedRowsPK and shenavarTbl are replaced. The two static helpers inspect DataGridView column
 * visibility, and SetCardexQuick inserts or updates the cardexQuick row for a product and depot.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Runs when the comboBox2 selection changes. combo2PK must hold, at the same index as each
        /// combo item, the header key of that invoice. The whole body is in a try with an empty
        /// catch, so any exception ends the load without a message, leaving the controls as far as
        /// they had been filled.
        /// </summary>
        void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only an unsaved new invoice asks first. More than two grid rows, or a value in
                // the first row's kalapk cell, counts as entered data. If the user answers No, the
                // handler returns before any field or state is touched.
                if (status == "new")
                {
                    if ((grid1.Rows.Count > 2 || grid1["kalapk", 0].Value != null))
                    {
                        // The Yes branch is empty on purpose: it falls through to the load. Only
                        // No returns.
                        if (MessageBox.Show("شما در حال وارد کردن سند جدید هستید و هنوز ذخیره نکرده اید ، آیا مطمئن هستید که می خواهید لغو کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                        { }
                        else
                        {
                            return;
                        }
                    }
                }

                // The flag stays raised while the controls are filled. It is lowered again in the
                // no-rows branch and at the normal end of the load.
                dontDoActions = true;

                label21.Tag = "0";
                label21.Text = string.Empty;
                // Kept so that the no-rows branch can put the old status back after status is
                // switched to "edit" here.
                string previousStatus = status;
                status = "edit";
                DataTable factorTbl = new DataTable();
                bool rhLocked = false;
                // Cleared on every selection, before the query runs, so it is empty even when the
                // load is then abandoned.
                deletedRowsPK.Clear();
                // Each single quote is doubled so the text can sit inside the quoted SQL literal;
                // a null factorType becomes an empty string. The exact comparison on the next line
                // still uses the raw factorType.
                string safeFactorType = (factorType ?? string.Empty).Replace("'", "''");
                // This service type has no depot or unit on its lines, so its query leaves out the
                // Depo, ProductsScale and ProductsUnits joins. The grid loop below writes 0 into
                // those cells for this type.
                if (factorType == "bkhadamatcarfix")
                {
                    // The INNER JOINs drop any body line whose contact or product row is missing,
                    // and a header with no body lines yields no rows at all, which abandons the
                    // load. Rows come sorted by radif, then by body key, and that order becomes
                    // the grid order.
                    factorTbl = Public.DBManagement.MainAction.PublicSelect("select *,contacts.haHometel,contacts.haMobile,contacts.haNationalCode,contacts.hoEqtesadiCode,factorbody.description as bodydescription " +
                         ",factorbody.afprice as bodyafprice,factorbody.afpercent as bodyafPercent" +
                         ",contacts.code as contactCode " +
                         ",factorHeader.pk as headerPK " +
                         ",products.pk as productPK" +
                         ",products.name as productName" +
                         ",products.code as ProductCode " +
                         ",factorbody.pk as bodypk " +
                         " FROM " +
                         "FactorHeader INNER JOIN " +
                         " FactorBody ON FactorHeader.pk = FactorBody.headerCode INNER JOIN " +
                         " Contacts ON FactorHeader.customerPK = Contacts.PK INNER JOIN " +
                         " Products ON FactorBody.productPK = Products.pk " +
                         " where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                         " and  factorHeader.factorType = '" + safeFactorType + "' and  factorHeader.pk = " + this.combo2PK[comboBox2.SelectedIndex] + " order by factorBody.radif,factorBody.pk");
                }
                else
                {
                    // Beyond the service query, this also joins the depot and reaches the unit
                    // name through ProductsScale.littleUnit. The unitPK and unitCode aliases
                    // therefore both carry that ProductsUnits key.
                    factorTbl = Public.DBManagement.MainAction.PublicSelect("select *,contacts.haHometel,contacts.haMobile,contacts.haNationalCode,contacts.hoEqtesadiCode,factorbody.description as bodydescription " +
                             ",factorbody.afprice as bodyafprice,factorbody.afpercent as bodyafPercent" +
                             ",contacts.code as contactCode " +
                             ",factorHeader.pk as headerPK " +
                             ",productsUnits.PK as unitPK " +
                             ",productsUnits.name as unitName" +
                             ",productsUnits.pk as unitCode" +
                             ",products.pk as productPK" +
                             ",products.name as productName" +
                             ",products.code as ProductCode " +
                             ",factorbody.pk as bodypk " +
                             ",depo.PK as depoPK " +
                             ",depo.name as depoName" +
                             ",depo.code as depoCode" +
                             " FROM " +
                             "FactorHeader INNER JOIN " +
                             " FactorBody ON FactorHeader.pk = FactorBody.headerCode INNER JOIN " +
                             " Contacts ON FactorHeader.customerPK = Contacts.PK INNER JOIN " +
                             " Products ON FactorBody.productPK = Products.pk " +
                             "INNER JOIN  Depo ON FactorBody.depoPK = Depo.pk " +
                             "INNER JOIN  ProductsScale ON FactorBody.unitPK = ProductsScale.pk " +
                             "INNER JOIN  ProductsUnits ON ProductsScale.littleUnit = ProductsUnits.pk " +
                             " where factorHeader.fpCode = " + Public.PublicVars.fpCode +
                             " and  factorHeader.factorType = '" + safeFactorType + "' and  factorHeader.pk = " + this.combo2PK[comboBox2.SelectedIndex] + " order by factorBody.radif,factorBody.pk");
                }
                // The key is taken from the combo only once the query has returned rows.
                if (factorTbl.Rows.Count > 0)
                {
                    // The same key is written again from the row's headerPK column further down.
                    // The where clause makes both values equal.
                    this.headerPK = this.combo2PK[comboBox2.SelectedIndex];
                    DataTable tblRH = new DataTable();
                    // A factorRH row for this invoice puts editing under a user permission.
                    // Without it, both group panels, grid1, toolStrip2 and toolStripButton2/3 are
                    // disabled and rhLocked is set. The later re-enable step reads rhLocked so
                    // that it keeps toolStripButton2 off.
                    tblRH = Public.DBManagement.MainAction.PublicSelect("select * from factorRH where factorPK = " + this.headerPK + " and fpCode = " + Public.PublicVars.fpCode);
                    if (tblRH.Rows.Count > 0)
                    {
                        if (Public.CommonHelpers.UserCanEditRH(Public.PublicVars.userPK) == false)
                        {
                            toolStripStatusLabel1.Text = "این فاکتور از قسمت رسید و حواله صادر شده است ";
                            rhLocked = true;
                            groupPanel1.Enabled = false;
                            toolStripButton2.Enabled = false;
                            toolStripButton3.Enabled = false;
                            groupPanel2.Enabled = false;
                            toolStrip2.Enabled = false;
                            grid1.Enabled = false;
                        }
                        else
                        {
                            // Every control is re-enabled in this branch and in the no-factorRH
                            // branch. Without this, a lock set while an earlier invoice was loaded
                            // would carry over to this one.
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

                    // The old rows are cleared first. The table is then replaced only when the
                    // stored text is neither empty nor "0", so for "" or "0" it stays empty.
                    shenavarTbl.Rows.Clear();

                    if (factorTbl.Rows[0]["shenavar"].ToString() != string.Empty)
                    {
                        if (factorTbl.Rows[0]["shenavar"].ToString() != "0")
                        {
                            shenavarTbl = Public.CommonHelpers.MakeStringToShenavar(factorTbl.Rows[0]["shenavar"].ToString());
                        }
                    }
                    label52.Tag = 0;
                    label52.Text = "0";
                    label7.Tag = "0";
                    // The header's type column is held in a field, not shown in a control.
                    residHavalehStatus1 = factorTbl.Rows[0]["type"].ToString();
                    nTextBox1.Text = factorTbl.Rows[0]["code"].ToString();
                    // Holds the invoice number as loaded. A non-numeric code throws here and ends
                    // the load through the outer catch.
                    firstFactorNo = Convert.ToInt64(factorTbl.Rows[0]["code"]);
                    nTextBox3.Text = factorTbl.Rows[0]["basecode"].ToString();
                    comboBox1.Tag = factorTbl.Rows[0]["customerPK"].ToString();
                    // Display text is "contactCode - hafamily haName hoName", while the Tag keeps
                    // the customer key.
                    comboBox1.Text = factorTbl.Rows[0]["contactCode"].ToString() + " - " + factorTbl.Rows[0]["hafamily"].ToString() + " " + factorTbl.Rows[0]["haName"].ToString() + " " + factorTbl.Rows[0]["hoName"].ToString();
                    // A project key of zero or less means no project. textBox2 is then cleared.
                    if (Convert.ToInt64(factorTbl.Rows[0]["projectPK"]) > 0)
                    {
                        textBox2.Tag = factorTbl.Rows[0]["projectPK"];
                        textBox2.Text = Public.CommonHelpers.GetProjectName(Convert.ToInt64(factorTbl.Rows[0]["projectPK"]));
                    }
                    else
                    {
                        // The Tag still receives the stored value even when it is zero or
                        // negative; only the display text is cleared.
                        textBox2.Tag = factorTbl.Rows[0]["projectPK"];
                        textBox2.Text = string.Empty;
                    }
                    // The time string is kept both in time1 and in calendar2's Tag.
                    calendar2.SetDate(factorTbl.Rows[0]["date"].ToString());
                    time1.SetTime(factorTbl.Rows[0]["time"].ToString());
                    calendar2.Tag = factorTbl.Rows[0]["time"].ToString();

                    textBox1.Text = factorTbl.Rows[0]["description"].ToString();
                    // The stored number is used directly as the combo index. For example, 1
                    // selects the second item, and a value outside the items throws into the outer
                    // catch.
                    comboBox3.SelectedIndex = (Int16)Convert.ToInt16(factorTbl.Rows[0]["takhfifTypeAll"]);
                    nTextBox2.Text = factorTbl.Rows[0]["takhfifPriceAll"].ToString();

                    // grid3 is emptied even when the invoice has no extra items, so items from an
                    // earlier invoice never remain.
                    grid3.Rows.Clear();
                    DataTable extraTbl = new DataTable();
                    extraTbl = Public.DBManagement.MainAction.PublicSelect("select * from CylaNoFactorExtraItems where factorPK = " + combo2PK[comboBox2.SelectedIndex] + " and fpCode = " + Public.PublicVars.fpCode);
                    if (extraTbl.Rows.Count > 0)
                    {
                        // Rows.Add(n) adds n rows at once, and the loop then fills them by index 0
                        // to n-1. Price goes into both Tag and Value as the raw string, without
                        // the money formatting used for grid1.
                        grid3.Rows.Add(extraTbl.Rows.Count);
                        for (int i = 0; i < extraTbl.Rows.Count; i++)
                        {
                            grid3["name3", i].Value = extraTbl.Rows[i]["name"].ToString();
                            grid3["price3", i].Tag = extraTbl.Rows[i]["price"].ToString();
                            grid3["price3", i].Value = extraTbl.Rows[i]["price"].ToString();
                        }
                        // The grid3 total is recalculated only when there were extra items to
                        // show.
                        calcTotalPriceGrid3();
                    }

                    DataTable hamlnasbTable = new DataTable();
                    // cylanoFactorHeader holds at most the first row used here: installation and
                    // service figures, text terms and three picture codes for this header.
                    hamlnasbTable = Public.DBManagement.MainAction.PublicSelect("select * from cylanoFactorHeader where headerpk = " + combo2PK[comboBox2.SelectedIndex] + " and fpCode = " + Public.PublicVars.fpCode);
                    if (hamlnasbTable.Rows.Count > 0)
                    {
                        // Selects the comboBoxEx2 item whose Tag text equals the stored type. If
                        // no item matches, the current selection is left as it was.
                        for (int i = 0; i < this.comboBoxEx2.Items.Count; i++)
                        {
                            if (this.comboBoxEx2.Items[i].Tag.ToString() == hamlnasbTable.Rows[0]["factorType"].ToString())
                            {
                                this.comboBoxEx2.SelectedIndex = i;
                                break;
                            }
                        }


                        nTextBox5.Text = hamlnasbTable.Rows[0]["noorpardazi"].ToString();
                        nTextBox7.Text = hamlnasbTable.Rows[0]["noorpardaziB"].ToString();
                        nTextBox6.Text = hamlnasbTable.Rows[0]["hamlnasb"].ToString();

                        richTextBoxEx2.Text = hamlnasbTable.Rows[0]["information"].ToString();
                        richTextBoxEx3.Text = hamlnasbTable.Rows[0]["pardakht"].ToString();
                        richTextBoxEx1.Text = hamlnasbTable.Rows[0]["tahvil"].ToString();
                        richTextBoxEx4.Text = hamlnasbTable.Rows[0]["taahod"].ToString();
                        richTextBoxEx5.Text = hamlnasbTable.Rows[0]["zemanat"].ToString();
                        richTextBoxEx6.Text = hamlnasbTable.Rows[0]["poosheshSazeh"].ToString();
                        richTextBoxEx7.Text = hamlnasbTable.Rows[0]["parcheType"].ToString();
                        richTextBoxEx8.Text = hamlnasbTable.Rows[0]["khadamatDescription"].ToString();
                        textBox6.Text = hamlnasbTable.Rows[0]["pishfactorCode"].ToString();
                        textBox7.Text = hamlnasbTable.Rows[0]["pCode"].ToString();
                        textBox8.Text = hamlnasbTable.Rows[0]["subject"].ToString();
                        textBox9.Text = hamlnasbTable.Rows[0]["mPerson"].ToString();
                        textBox10.Text = hamlnasbTable.Rows[0]["tahiyeh"].ToString();
                        textBox11.Text = hamlnasbTable.Rows[0]["taeed"].ToString();

                        // These hn fields feed hnCalc, which runs after the grid is filled.
                        this.nTextBox26.Text = hamlnasbTable.Rows[0]["hnPerson"].ToString();
                        this.nTextBox8.Text = hamlnasbTable.Rows[0]["hnDay"].ToString();
                        this.nTextBox9.Text = hamlnasbTable.Rows[0]["hnSalary"].ToString();
                        this.nTextBox10.Text = hamlnasbTable.Rows[0]["hnFood"].ToString();
                        this.nTextBox11.Text = hamlnasbTable.Rows[0]["hnTransport"].ToString();
                        this.nTextBox12.Text = hamlnasbTable.Rows[0]["hnJarsaqil"].ToString();
                        this.nTextBox13.Text = hamlnasbTable.Rows[0]["hnBar"].ToString();
                        this.nTextBox19.Text = hamlnasbTable.Rows[0]["hnOther"].ToString();
                        this.nTextBox18.Text = hamlnasbTable.Rows[0]["hnZaribSood"].ToString();

                        // Each of the three pictures loads in its own try. No gallery row, a null
                        // image or bytes that are not an image leave that box empty with Tag 0
                        // without affecting the other two. The MemoryStream is left open, because
                        // Image.FromStream needs its stream for as long as the image is used.
                        DataTable blogtable = new DataTable();
                        try
                        {
                            blogtable = Public.DBManagement.MainAction.PublicSelect("select image,code from imageGallery where code = "
                                + hamlnasbTable.Rows[0]["picture1Code"] + " and fpCode= " + Public.PublicVars.fpCode);
                            byte[] blob = (byte[])blogtable.Rows[0]["image"];
                            System.IO.MemoryStream stream = new System.IO.MemoryStream(blob);
                            pictureBox1.Image = System.Drawing.Image.FromStream(stream);
                            pictureBox1.Tag = blogtable.Rows[0]["code"].ToString();
                        }
                        catch
                        {
                            pictureBox1.Image = null;
                            pictureBox1.Tag = 0;
                        }

                        try
                        {
                            blogtable = Public.DBManagement.MainAction.PublicSelect("select image,code from imageGallery where Code = "
                                + hamlnasbTable.Rows[0]["picture2Code"] + " and fpCode= " + Public.PublicVars.fpCode);
                            byte[] blob = (byte[])blogtable.Rows[0]["image"];
                            System.IO.MemoryStream stream = new System.IO.MemoryStream(blob);
                            pictureBox2.Image = System.Drawing.Image.FromStream(stream);
                            pictureBox2.Tag = blogtable.Rows[0]["code"].ToString();
                        }
                        catch
                        {
                            pictureBox2.Image = null;
                            pictureBox2.Tag = 0;
                        }

                        try
                        {
                            blogtable = Public.DBManagement.MainAction.PublicSelect("select image,code from imageGallery where Code = "
                                + hamlnasbTable.Rows[0]["picture3Code"] + " and fpCode= " + Public.PublicVars.fpCode);
                            byte[] blob = (byte[])blogtable.Rows[0]["image"];
                            System.IO.MemoryStream stream = new System.IO.MemoryStream(blob);
                            pictureBox3.Image = System.Drawing.Image.FromStream(stream);
                            pictureBox3.Tag = blogtable.Rows[0]["code"].ToString();
                        }
                        catch
                        {
                            pictureBox3.Image = null;
                            pictureBox3.Tag = 0;
                        }

                    }
                    else
                    {
                        // With no extra header row, these fields are reset.
                        nTextBox5.Text = "0.0";
                        nTextBox6.Text = "0.0";
                        nTextBox7.Text = "0.0";
                        this.nTextBox26.Text = "0.0";
                        this.nTextBox8.Text = "0.0";
                        this.nTextBox9.Text = "0.0";
                        this.nTextBox10.Text = "0.0";
                        this.nTextBox11.Text = "0.0";
                        this.nTextBox12.Text = "0.0";
                        this.nTextBox13.Text = "0.0";
                        this.nTextBox19.Text = "0.0";
                        this.nTextBox18.Text = "0.0";
                        richTextBoxEx2.Text = "";
                        richTextBoxEx3.Text = "";
                        richTextBoxEx1.Text = "";
                        richTextBoxEx4.Text = "";
                        richTextBoxEx5.Text = "";
                        richTextBoxEx6.Text = "";
                        richTextBoxEx7.Text = "";
                        richTextBoxEx8.Text = "";
                        textBox6.Text = "";
                        textBox7.Text = "";
                        textBox8.Text = "";
                        textBox9.Text = "";
                        textBox10.Text = "";
                        textBox11.Text = "";

                        // A Tag of 0 matches the state a failed picture load leaves.
                        pictureBox1.Image = null;
                        pictureBox2.Image = null;
                        pictureBox3.Image = null;
                        pictureBox1.Tag = 0;
                        pictureBox2.Tag = 0;
                        pictureBox3.Tag = 0;
                    }

                    // These delivery details go into class fields rather than controls.
                    ashkhasName = factorTbl.Rows[0]["ashkhasName"].ToString();
                    motoriName = factorTbl.Rows[0]["motoriName"].ToString();
                    motoriTel = factorTbl.Rows[0]["motoriTel"].ToString();
                    // Only the exact text "0" gives false. Any other value, including DBNull,
                    // whose ToString is "", gives true.
                    if (factorTbl.Rows[0]["motoriPardakht"].ToString() == "0")
                    {
                        motoriPardakht = false;
                    }
                    else
                    {
                        motoriPardakht = true;
                    }

                    // As in the grid, the Tag keeps the raw stored value while the Text shows it
                    // through money formatting.
                    label25.Tag = factorTbl.Rows[0]["hazinehPrice"];
                    label25.Text = Public.CommonHelpers.money(factorTbl.Rows[0]["hazinehPrice"].ToString());
                    // hazinehType is used as the comboBox5 index in the same way as takhfifTypeAll
                    // above.
                    comboBox5.SelectedIndex = (Int16)Convert.ToInt16(factorTbl.Rows[0]["hazinehType"]);
                    hazinehDescription = factorTbl.Rows[0]["hazinehDescription"].ToString();
                    nTextBox4.Text = factorTbl.Rows[0]["hazinehValue"].ToString();
                    uPK = Convert.ToInt64(factorTbl.Rows[0]["userPK"]);
                    headerPK = Convert.ToInt64(factorTbl.Rows[0]["headerPK"]);
                    // One grid row is added per body line. delPK is emptied here and then collects
                    // every loaded body key as the loop runs, so afterwards it lists the keys of
                    // all lines as loaded.
                    grid1.Rows.Clear();
                    grid1.Rows.Add(factorTbl.Rows.Count);
                    delPK.Clear();

                    for (int i = 0; i < factorTbl.Rows.Count; i++)
                    {
                        // The product cell's Tag holds the product code, the same value written to
                        // kalaCode; the product key goes to kalaPK.
                        grid1["product", i].Tag = factorTbl.Rows[i]["productCode"].ToString();
                        grid1["product", i].Value = factorTbl.Rows[i]["productName"].ToString();
                        grid1["kalaCode", i].Value = factorTbl.Rows[i]["productCode"].ToString();
                        grid1["serial", i].Value = factorTbl.Rows[i]["serialno"].ToString();
                        grid1["mostarName", i].Value = factorTbl.Rows[i]["mostarName"].ToString();
                        grid1["kalaPK", i].Value = factorTbl.Rows[i]["productPK"].ToString();
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            this.grid1["depo", i].Tag = 0;
                            grid1["depo", i].Value = 0;
                        }
                        else
                        {
                            // For stock types the depot Tag is the depot code, and the shown text
                            // is "code name". anbarPK below takes depoPK in both branches.
                            this.grid1["depo", i].Tag = factorTbl.Rows[i]["depoCode"];
                            grid1["depo", i].Value = factorTbl.Rows[i]["depoCode"].ToString() + " " + factorTbl.Rows[i]["depoName"].ToString();
                        }
                        grid1["anbarPK", i].Value = factorTbl.Rows[i]["depoPK"];
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            grid1["unit", i].Value = 0;
                        }
                        else
                        {
                            grid1["unit", i].Value = factorTbl.Rows[i]["unitNAme"].ToString();
                        }
                        // For each money column, Tag keeps the stored value and Value shows it
                        // formatted by money. Code that needs the number should read the Tag.
                        grid1["afPrice", i].Tag = factorTbl.Rows[i]["bodyafPrice"].ToString();
                        grid1["afPrice", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["bodyafPrice"].ToString());
                        if (factorType.ToLower() == "bkhadamatcarfix")
                        {
                            grid1["unit", i].Tag = 0;
                            grid1["vahedPK", i].Value = 0;
                        }
                        else
                        {
                            grid1["unit", i].Tag = factorTbl.Rows[i]["unitcode"];
                            grid1["vahedPK", i].Value = factorTbl.Rows[i]["unitPK"];
                        }
                        grid1["bigUnitQuantity", i].Tag = factorTbl.Rows[i]["bigUnitQuantity"];
                        grid1["bigUnitQuantity", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["bigUnitQuantity"].ToString());
                        grid1["littleUnitQuantity", i].Tag = factorTbl.Rows[i]["littleUnitQuantity"];
                        grid1["littleUnitQuantity", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["littleUnitQuantity"].ToString());
                        grid1["uniqPrice", i].Tag = factorTbl.Rows[i]["uniqPrice"];
                        grid1["uniqPrice", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["uniqPrice"].ToString());
                        grid1["totalPrice1", i].Tag = factorTbl.Rows[i]["totalPrice1"];
                        grid1["totalPrice1", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["totalPrice1"].ToString());
                        grid1["takhfifType", i].Tag = factorTbl.Rows[i]["takhfifType"].ToString();
                        grid1["takhfifType", i].Value = factorTbl.Rows[i]["takhfifType"].ToString();
                        grid1["takhfifPrice", i].Tag = factorTbl.Rows[i]["takhfifPrice"];
                        grid1["takhfifPrice", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["takhfifPrice"].ToString());
                        grid1["totalPrice2", i].Tag = factorTbl.Rows[i]["totalPrice2"];
                        grid1["totalPrice2", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["totalPrice2"].ToString());
                        grid1["totalPrice25", i].Tag = factorTbl.Rows[i]["totalPrice25"];
                        grid1["totalPrice25", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["totalPrice25"].ToString());
                        grid1["uniqPriceArzi", i].Tag = factorTbl.Rows[i]["uniqPriceArzi"];
                        grid1["uniqPriceArzi", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["uniqPriceArzi"].ToString());
                        grid1["arzPrice", i].Tag = factorTbl.Rows[i]["arzPrice"];
                        grid1["arzPrice", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["arzPrice"].ToString());
                        grid1["btUniqPrice", i].Tag = factorTbl.Rows[i]["btUniqPrice"];
                        grid1["btUniqPrice", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["btUniqPrice"].ToString());
                        // Quantity is written unformatted, unlike the money columns.
                        grid1["quan", i].Value = factorTbl.Rows[i]["quantity"];

                        // The stored flag 0 or 1 maps to one of two display texts. Any other value
                        // leaves the af cell empty, as the grid was just cleared.
                        if (factorTbl.Rows[i]["af"].ToString() == "0")
                        {
                            grid1["af", i].Value = "محاسبه نشود";
                        }
                        if (factorTbl.Rows[i]["af"].ToString() == "1")
                        {
                            grid1["af", i].Value = "محاسبه شود";
                        }
                        grid1["afpercent", i].Value = factorTbl.Rows[i]["bodyafPercent"];
                        grid1["hazineh", i].Tag = factorTbl.Rows[i]["hazineh"];
                        grid1["hazineh", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["hazineh"].ToString());
                        grid1["totalPrice3", i].Tag = factorTbl.Rows[i]["totalPrice3"];
                        grid1["totalPrice3", i].Value = Public.CommonHelpers.money(factorTbl.Rows[i]["totalPrice3"].ToString());
                        grid1["description", i].Value = factorTbl.Rows[i]["bodydescription"];
                        grid1["minforooshPrice", i].Value = factorTbl.Rows[i]["minForooshPrice"];
                        // minforooshPrice and canSaveZeroPrice are carried per row as stored.
                        grid1["canSaveZeroPrice", i].Value = factorTbl.Rows[i]["canSaveZeroPrice"];
                        // The body key marks the row as an existing line, and edited 0 marks it as
                        // unchanged since the load.
                        grid1["pk", i].Value = factorTbl.Rows[i]["bodypk"].ToString();
                        grid1["edited", i].Value = 0;

                        DataTable tbl2 = new DataTable();
                        // One extra query runs for each body line to read its a and b values. A
                        // line with no cylanoFactorBody row keeps those cells empty.
                        tbl2 = Public.DBManagement.MainAction.PublicSelect("select * from cylanoFactorBody where bodyPK =" + factorTbl.Rows[i]["bodypk"] + " and fpCode = " + Public.PublicVars.fpCode);
                        if (tbl2.Rows.Count > 0)
                        {
                            grid1["a", i].Tag = tbl2.Rows[0]["a"];
                            grid1["a", i].Value = Public.CommonHelpers.money(tbl2.Rows[0]["a"].ToString());
                            grid1["b", i].Tag = tbl2.Rows[0]["b"];
                            grid1["b", i].Value = Public.CommonHelpers.money(tbl2.Rows[0]["b"].ToString());

                            // The empty catch lets a missing productType column pass; the cell is
                            // then left empty.
                            try
                            {
                                grid1["productType", i].Value = tbl2.Rows[0]["productType"];
                            }
                            catch { }

                        }
                        delPK.Add(factorTbl.Rows[i]["bodypk"].ToString());
                        tbl2.Dispose();
                    }
                }
                else
                {
                    /*
                     * No result
                     */
                    status = previousStatus;
                    // Only status and the flag are restored here. label21 and deletedRowsPK were
                    // already reset above and stay reset.
                    dontDoActions = false;
                    return;
                }
                // Delete, and save unless the lock above turned it off, are turned back on here,
                // then turned off again when the user may not change this date. A failed date
                // conversion turns them off.
                try
                {
                    toolStripButton2.Enabled = !rhLocked;
                    toolStripButton3.Enabled = true;
                    // The calendar holds a Shamsi date, which is converted to Miladi before the
                    // per-user check on changing earlier dates.
                    if (Public.CommonHelpers.UsrtCanModifyPreviousDate(Public.CommonHelpers.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), Public.PublicVars.userPK) == false)
                    {
                        toolStripButton2.Enabled = false;
                        toolStripButton3.Enabled = false;
                    }
                }
                catch
                {
                    toolStripButton2.Enabled = false;
                    toolStripButton3.Enabled = false;
                }
                // Totals, row numbers and the hn figures are recalculated from the filled controls
                // rather than copied from stored totals.
                CalculateTotalPrice();
                status = "edit";
                SetRowNo();
                hnCalc();
                comboBox2.Focus();
                comboBox2.Select();
                // The flag is lowered before calcTotalSZ, so that call runs with actions enabled.
                dontDoActions = false;
                if (this.factorType.ToLower() == "bkhadamatcarfix")
                {

                }
                else
                {
                    // Skipped for the service type, whose lines carry no depot or unit data.
                    calcTotalSZ();
                }
                factorTbl.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// Counts columns with Visible set. For example, 5 columns with 3 visible gives 3.
        /// </summary>
        static int GetVisibleColumnsCount(DataGridView grid)
        {
            int visibleColumns = 0;
            for (int i = 0; i < grid.Columns.Count; i++)
                if (grid.Columns[i].Visible) visibleColumns++;
            return visibleColumns;
        }
        /// <summary>
        /// Returns the Index of the last visible column in collection order, not display order. For
        /// example, columns 0 to 4 with only 1 and 3 visible give 3. No visible column gives 0, the
        /// same as when only column 0 is visible.
        /// </summary>
        static int GetLastVisibleColumnsIndex(DataGridView grid)
        {
            int visibleColumns = 0;
            for (int i = 0; i < grid.Columns.Count; i++)
                if (grid.Columns[i].Visible) visibleColumns = grid.Columns[i].Index;
            return visibleColumns;
        }
        /// <summary>
        /// Keeps one remaining-quantity row per fiscal code, product and depot in cardexQuick. The
        /// first call for a pair inserts a row, and later calls read the stored balance, adjust it
        /// by quantity according to factorType, and write it back.
        /// </summary>
        void SetCardexQuick(long pPK, long dPK, string factorType, double quantity)
        {
            DataTable quickTb = new DataTable();
            quickTb = Public.DBManagement.MainAction.PublicSelect("select * from cardexQuick where fpCode = " + Public.PublicVars.fpCode + " and productPK = " + pPK + " and depoPK = " + dPK);
            // With no balance row yet, the quantity is stored with the sign its type gives it.
            if (quickTb.Rows.Count < 1)
            {
                // The shared CardexQuick object is reset, given the fiscal, product and depot keys
                // and the signed starting quantity, then inserted with the public connection
                // string.
                Public.DBManagement.MainDB.CardexQuick.Reset();
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_fpCode = Public.PublicVars.fpCode;
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_productPK = pPK;
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_depoPK = dPK;
                // foroosh, bkharid and pamani start negative, and every other type starts
                // positive. For example, quantity 5 with foroosh stores -5, and with kharid stores
                // 5.
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_remainQuantity = (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani") ? -quantity : quantity;
                Public.DBManagement.MainDB.CardexQuick.Insert(Public.PublicVars.publicConString);
            }
            else
            {
                // kharid, bforoosh and damani add, and foroosh, bkharid and pamani subtract. For
                // example, 10 in stock with foroosh 3 becomes 7, and with bforoosh 3 becomes 13.
                // Any other type leaves the balance as read, and the update still runs.
                double remainQuantity = Convert.ToDouble(quickTb.Rows[0]["remainQuantity"]);
                if (factorType == "kharid")
                    remainQuantity += quantity;
                if (factorType == "foroosh")
                    remainQuantity -= quantity;
                if (factorType == "bkharid")
                    remainQuantity -= quantity;
                if (factorType == "bforoosh")
                    remainQuantity += quantity;
                if (factorType == "pamani")
                    remainQuantity -= quantity;
                if (factorType == "damani")
                    remainQuantity += quantity;

                // The double is put into the SQL with the invariant culture's decimal separator.
                Public.DBManagement.MainAction.PublicIUD("update cardexQuick set remainQuantity = " + remainQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where productPK = " + pPK + " and depoPK = " + dPK + " and fpCode = " + Public.PublicVars.fpCode);

            }
        }
    }
}
