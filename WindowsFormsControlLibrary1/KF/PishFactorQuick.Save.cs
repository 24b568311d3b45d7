/*
 * Saves the quick pre-invoice form when toolStripButton2 is clicked. The status field chooses the
 * path: "new" inserts a factorHeader with its factorBody rows, and "edit" updates an existing
 * header and its rows. The handler first checks the customer, the rows, the dates and the
 * permissions, and it creates a customer or product record on the fly when a key is missing.
 * Headers and new body rows go through the static MainDB staging objects (Reset, set fields,
 * Insert), while edits go through UPDATE strings built with EscapeSqlText and SqlNumber. Each save
 * also writes a UsersHistory entry and calls TablesRec.factorHeaderRec, and unless a check
 * returned early the pass ends by clicking toolStripButton1.
 */
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1.KF
{
    public partial class PishFactorQuick : UserControl
    {
        /// <summary>
        /// Runs the whole save in two nested try blocks. The inner catch reports the failing grid
        /// row through errorRow. The outer catch only shows the message for anything thrown before
        /// or after the inner block. Early returns inside the validation steps leave the form as it
        /// is, so the user can correct it and save again.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                // Only used for the PublicIUDThread update that links a newly inserted header to
                // its CRM record.
                Public.DBManagement.MainAction action = new Public.DBManagement.MainAction();
                Public.Class1 publicHelper = new Public.Class1();
                try
                {
                    // Reassigning CurrentCell moves focus to the product column of the same row.
                    // This ends editing in the active cell so its typed value is in the grid
                    // before the rows are read. When there is no current cell, RowIndex throws and
                    // the catch falls back to row 0.
                    this.grid1.CurrentCell = this.grid1["product", this.grid1.CurrentCell.RowIndex];
                }
                catch
                {
                    this.grid1.CurrentCell = this.grid1["product", 0];
                }
                DataTable prevDateTable = new DataTable();
                // A PrevDateUsers row for this fpCode means previous-date rules apply. With no row
                // the calendar stays usable. With a row, a date the user may not modify, checked
                // after ConvertShamsiDateToMiladiDate, is cleared. A cleared date later stops the
                // save at the empty-date message.
                prevDateTable = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + this.fpCode1);
                if (prevDateTable.Rows.Count == 0)
                {
                    this.calendar2.Enabled = true;
                }
                else if (!Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(this.calendar2.GetDate()), Public.PublicVars.userPK))
                {
                    this.calendar2.ClearDate();
                }
                // Raised for the duration of the save so the control can tell a save is in
                // progress. It is lowered again after the inner try and before the
                // out-of-range-date return.
                this.dontDoActionWhenSaving = true;
                // Holds the index of the grid row being written. The inner catch reports it as
                // errorRow + 1, so it stays 0 and reports "line : 1" when a failure happens before
                // any row loop starts.
                int errorRow = 0;
                // A zero or negative nTextBox4 amount resets comboBox5 to its first entry. The
                // same index is stored as hazinehType, so a non-positive value is saved with type
                // 0.
                if (Convert.ToDouble(this.nTextBox4.SimpleText) <= 0.0)
                {
                    this.comboBox5.SelectedIndex = 0;
                }
                if (this.nTextBox4.Text == string.Empty)
                {
                    this.nTextBox4.Text = "0.0";
                }
                // Without hasLock, at most 15 headers of this factorType may exist in the fiscal
                // period. For example, a count of 16 opens the ExamVersion dialog and nothing is
                // saved.
                if (!Public.PublicVars.hasLock)
                {
                    DataTable countTable = new DataTable();
                    countTable = Public.DBManagement.MainAction.PublicSelect(string.Concat(new object[] { "select count(pk) as co from factorHeader where factorType = '", this.factorType, "' and fpCode = ", this.fpCode1 }));
                    if (countTable.Rows.Count >= 1 && Convert.ToInt64(countTable.Rows[0]["co"]) >= 16L)
                    {
                        new ExamVersion().ShowDialog();
                        return;
                    }
                }
                // At least one of name, family or company is required. Any single non-empty field
                // passes this check.
                if (((this.nameTxt.Text == string.Empty) && (this.familyTxt.Text == string.Empty)) && (this.companyTxt.Text == string.Empty))
                {
                    MessageBox.Show("لطفا نام مشتری را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    this.nameTxt.Focus();
                    return;
                }
                // A Tag that is null, empty or "0" has no customer key, so SubmitNewCustomer is
                // called and its result becomes the key. Everything saved below reads the customer
                // from nameTxt.Tag.
                if (this.nameTxt.Tag == null)
                {
                    this.nameTxt.Tag = this.SubmitNewCustomer();
                }
                else if ((this.nameTxt.Tag.ToString() == string.Empty) || (this.nameTxt.Tag.ToString() == "0"))
                {
                    this.nameTxt.Tag = this.SubmitNewCustomer();
                }
                try
                {
                    // Both access flags are refreshed on every save, so a permission change takes
                    // effect without reopening the form. goNew gates inserts and goEdit gates
                    // updates further down.
                    if (Public.Class1.HasAccessIUD("mainformpishfactorforooshnew"))
                    {
                        this.goNew = true;
                    }
                    else
                    {
                        this.goNew = false;
                    }
                    if (Public.Class1.HasAccessIUD("mainformpishfactorforooshEdit"))
                    {
                        this.goEdit = true;
                    }
                    else
                    {
                        this.goEdit = false;
                    }
                    // An empty discount box is filled with "0.0" before nTextBox2.SimpleText is
                    // converted for takhfifPriceAll.
                    if (this.nTextBox2.Text == string.Empty)
                    {
                        this.nTextBox2.Text = "0.0";
                    }
                    // Checked again because SubmitNewCustomer may have left the Tag null or empty.
                    if (this.nameTxt.Tag == null)
                    {
                        MessageBox.Show("مشتری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.nameTxt.Focus();
                        return;
                    }
                    if (this.nameTxt.Tag.ToString() == string.Empty)
                    {
                        MessageBox.Show("مشتری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.nameTxt.Focus();
                        return;
                    }
                    // The row loops stop at Count - 1, so the grid's last row is never saved.
                    // Fewer than two rows therefore means there is nothing to store.
                    if (this.grid1.Rows.Count < 2)
                    {
                        MessageBox.Show("کاربر گرامی ، هیچ سطری ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.grid1.Focus();
                        return;
                    }
                    // calendar1 supplies tasviyehDate. When it is empty, an edit copies the
                    // invoice date from calendar2 and a new invoice uses today's date.
                    if (this.calendar1.GetDate() == string.Empty)
                    {
                        if (this.status == "edit")
                        {
                            this.calendar1.SetDate(this.calendar2.GetDate());
                        }
                        else
                        {
                            this.calendar1.SetDate(Public.Class1.GetCurrentDate());
                        }
                    }
                    // The panevis key and text are taken from grid5's current row and textBox3
                    // only when grid5 has rows. Otherwise both are saved as 0 and empty.
                    long panevisPK = 0L;
                    string panevisText = string.Empty;
                    if (this.grid5.Rows.Count > 0)
                    {
                        panevisPK = Convert.ToInt64(this.grid5["pk5", this.grid5.CurrentCell.RowIndex].Value);
                        panevisText = this.textBox3.Text.Trim();
                    }
                    else
                    {
                        panevisText = string.Empty;
                        panevisPK = 0L;
                    }
                    try
                    {
                        int rowIndex = 0;
                        // Runs Count - 1 times and always inspects the row just above the last
                        // one, removing it when its product cell is empty. Trailing blank rows are
                        // dropped one by one. Once a filled row reaches that position, the
                        // remaining passes change nothing. Errors here are ignored.
                        for (rowIndex = this.grid1.Rows.Count - 1; rowIndex > 0; rowIndex--)
                        {
                            if (this.grid1["product", this.grid1.Rows.Count - 2].Value == null)
                            {
                                this.grid1.Rows.RemoveAt(this.grid1.Rows.Count - 2);
                            }
                        }
                    }
                    catch
                    {
                    }
                    // A factor number that differs from the one the form loaded with is checked
                    // against existing headers. If the number is taken, the box is replaced with
                    // maxNumberFactor's value before any insert or update uses it.
                    if (Convert.ToInt64(this.nTextBox1.SimpleText) != this.firstFactorNo)
                    {
                        DataTable codeTable = new DataTable();
                        codeTable = Public.DBManagement.MainAction.PublicSelect(string.Concat(new object[] { "select code from factorHeader where factorType ='", this.factorType, "' and fpCode = ", this.fpCode1, " and code = ", Convert.ToInt64(this.nTextBox1.SimpleText) }));
                        if (codeTable.Rows.Count >= 1)
                        {
                            this.nTextBox1.Text = Public.Class1.maxNumberFactor(this.factorType, this.fpCode1).ToString();
                        }
                    }
                    // Moves the current cell one visible column to the right, or to column 1 from
                    // column 0, and leaves it in place on the last visible column. The
                    // reassignment ends editing in the active cell so its value is committed
                    // before the rows are written.
                    if (this.grid1.Rows.Count > 0)
                    {
                        if (this.grid1.CurrentCell == null)
                        {
                            this.grid1.CurrentCell = this.grid1["product", 0];
                        }
                        else if (this.grid1.CurrentCell.ColumnIndex == 0)
                        {
                            this.grid1.CurrentCell = this.grid1[1, this.grid1.CurrentCell.RowIndex];
                        }
                        else if (this.grid1.CurrentCell.ColumnIndex == this.getLastVisibleColIndex())
                        {
                            this.grid1.CurrentCell = this.grid1[this.getLastVisibleColIndex(), this.grid1.CurrentCell.RowIndex];
                        }
                        else
                        {
                            this.grid1.CurrentCell = this.grid1[this.getNextVisibleColIndex(this.grid1.CurrentCell.ColumnIndex), this.grid1.CurrentCell.RowIndex];
                        }
                    }
                    // Without an invoice date nothing is saved. Unlike the other checks this does
                    // not return, so the reset and the toolStripButton1 click at the end still
                    // run.
                    if (this.calendar2.GetDate() == string.Empty)
                    {
                        MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // A date outside the fiscal period stops the save. The saving flag is
                        // lowered first and focus returns to the calendar.
                        if (!Public.Class1.IsDateInFPRange(this.calendar2.GetDate(), this.fpCode1))
                        {
                            this.dontDoActionWhenSaving = false;
                            this.calendar2.Focus();
                            return;
                        }
                        DataTable settingTable = new DataTable();
                        settingTable = Public.DBManagement.MainAction.PublicSelect("select * from settingForoosh where fpCode = " + this.fpCode1);
                        Public.Class1 settingsHelper = new Public.Class1();
                        if (this.status == "new")
                        {
                            DataTable existingTable = new DataTable();
                            // this.headerPK is zeroed for the new-invoice path. The header's own
                            // key is read back from the database after the insert.
                            long headerPK = this.headerPK;
                            this.headerPK = 0L;
                            if (this.goNew)
                            {
                                // CheckData reports its verdict through checkDataStatus. When that
                                // is false, the check has rejected the rows and nothing is
                                // written.
                                this.CheckData();
                                if (!this.checkDataStatus)
                                {
                                    return;
                                }
                                if (this.grid1.Rows.Count < 1)
                                {
                                    MessageBox.Show("هیچ خطی برای ثبت وجود ندارد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                long factorCode = 0L;
                                DataTable sameCodeTable = new DataTable();
                                // Uses the typed number when no header in this period and type has
                                // it, otherwise maxNumberFactor's value.
                                sameCodeTable = Public.DBManagement.MainAction.PublicSelect(string.Concat(new object[] { "select * from factorHeader where code = ", Convert.ToInt64(this.nTextBox1.SimpleText), " and fpCode = ", this.fpCode1, " and factorType = '", this.factorType, "'" }));
                                if (sameCodeTable.Rows.Count < 1)
                                {
                                    factorCode = Convert.ToInt64(this.nTextBox1.SimpleText);
                                }
                                else
                                {
                                    factorCode = Public.Class1.maxNumberFactor(this.factorType, this.fpCode1);
                                }
                                // Uses the same filter as the query above. The insert branch
                                // therefore runs only when the typed number is free, in which case
                                // factorCode equals the typed number. The pk lookup after the
                                // insert relies on that, because it searches by the typed number.
                                existingTable = Public.DBManagement.MainAction.PublicSelect(string.Concat(new object[] { "select * from factorHeader where fpCode = ", this.fpCode1, " and factorType = '", this.factorType, "' and code = ", Convert.ToInt64(this.nTextBox1.SimpleText) }));

                                if (existingTable.Rows.Count == 0)
                                {
                                    // MainDB.FactorHeader is shared static staging. Reset must
                                    // come first so no field is left over from an earlier record,
                                    // then every field is set, and then Insert writes them.
                                    MainDB.FactorHeader.Reset();
                                    MainDB.FactorHeader.FACTORHEADER_hazinehPrice = Convert.ToDouble(this.label25.Tag);
                                    MainDB.FactorHeader.FACTORHEADER_hazinehDescription = this.hazinehDescription;
                                    MainDB.FactorHeader.FACTORHEADER_hazinehType = this.comboBox5.SelectedIndex;
                                    // A hazinehValue that can't be parsed is stored as 0 instead
                                    // of aborting the save.
                                    try
                                    {
                                        MainDB.FactorHeader.FACTORHEADER_hazinehValue = Convert.ToDouble(this.nTextBox4.SimpleText);
                                    }
                                    catch
                                    {
                                        MainDB.FactorHeader.FACTORHEADER_hazinehValue = 0.0;
                                    }
                                    MainDB.FactorHeader.FACTORHEADER_code = factorCode;
                                    MainDB.FactorHeader.FACTORHEADER_customerPK = Convert.ToInt64(this.nameTxt.Tag);
                                    // calendar2.Tag carries a time of day. When it is empty, the
                                    // current time is used. Either way the stored date is the
                                    // calendar date, a space and that time, and the time field
                                    // repeats the time alone.
                                    if (this.calendar2.Tag.ToString() == string.Empty)
                                    {
                                        MainDB.FactorHeader.FACTORHEADER_date = this.calendar2.GetDate() + " " + Public.Class1.GetCurrentTime();
                                        MainDB.FactorHeader.FACTORHEADER_time = Public.Class1.GetCurrentTime();
                                    }
                                    else
                                    {
                                        MainDB.FactorHeader.FACTORHEADER_date = this.calendar2.GetDate() + " " + this.calendar2.Tag.ToString();
                                        MainDB.FactorHeader.FACTORHEADER_time = this.calendar2.Tag.ToString();
                                    }
                                    MainDB.FactorHeader.FACTORHEADER_factorType = this.factorType;
                                    MainDB.FactorHeader.FACTORHEADER_fpCode = this.fpCode1;
                                    MainDB.FactorHeader.FACTORHEADER_description = this.textBox1.Text.Trim();
                                    MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = this.comboBox3.SelectedIndex;
                                    MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll = Convert.ToDouble(this.nTextBox2.SimpleText);
                                    MainDB.FactorHeader.FACTORHEADER_ashkhasName = this.ashkhasName;
                                    MainDB.FactorHeader.FACTORHEADER_userPK = Public.PublicVars.userPK;
                                    MainDB.FactorHeader.FACTORHEADER_tasviyehDate = this.calendar1.GetDate();
                                    MainDB.FactorHeader.FACTORHEADER_PanevisPK = panevisPK;
                                    MainDB.FactorHeader.FACTORHEADER_PanevisText = panevisText;
                                    MainDB.FactorHeader.FACTORHEADER_exPK = this.exPK;
                                    MainDB.FactorHeader.FACTORHEADER_exType = this.exType;

                                    MainDB.FactorHeader.Insert(PublicVars.publicConString);

                                    // Logs the creation with the factor type, the number, the
                                    // combined customer name and the total shown in label9. The
                                    // combined name is trimmed, so empty name parts add no extra
                                    // spaces.
                                    MainDB.UsersHistory.Reset();
                                    MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    MainDB.UsersHistory.UsersHistory_description = ("ایجاد " + Public.Class1.GetFactorType(this.factorType) + " شماره " + factorCode.ToString()) + " | مشتری : " + ((((this.nameTxt.Text.Trim() + " " + this.familyTxt.Text.Trim() + " " + this.companyTxt.Text.Trim()).Trim() + " | مبلغ : ") + this.label9.Text.Trim()));
                                    MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    MainDB.UsersHistory.UsersHistory_fpCode = this.fpCode1;
                                    MainDB.UsersHistory.UsersHistory_source = "kfFactor";
                                    MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                    DataTable pkTable = new DataTable();
                                    // Reads back the key of the header just inserted, so each body
                                    // row can point at it through headerCode.
                                    pkTable = Public.DBManagement.MainAction.PublicSelect(string.Concat(new object[] { "select pk from factorHeader where factorType = '", this.factorType, "' and fpCode = ", this.fpCode1, " and code = ", Convert.ToInt64(this.nTextBox1.SimpleText) }));
                                    long newHeaderPK = Convert.ToInt64(pkTable.Rows[0]["pk"]);
                                    int row = 0;
                                    // Writes every grid row except the last one. errorRow is
                                    // updated first, so a conversion failure reports the 1-based
                                    // row, for example row index 2 reports "line : 3".
                                    for (row = 0; row < (this.grid1.Rows.Count - 1); row++)
                                    {
                                        errorRow = row;
                                        // A row whose kalaPK is null, empty or "0" gets a product
                                        // created by SubmitNewProduct. The returned key is stored
                                        // in the row before productPK is read from kalaPK below.
                                        if (this.grid1["kalaPK", row].Value == null)
                                        {
                                            this.grid1["kalapk", row].Value = this.SubmitNewProduct(row);
                                        }
                                        else if ((this.grid1["kalaPK", row].Value.ToString() == string.Empty) || (this.grid1["kalaPK", row].Value.ToString() == "0"))
                                        {
                                            this.grid1["kalapk", row].Value = this.SubmitNewProduct(row);
                                        }
                                        MainDB.FactorBody.Reset();
                                        // The af cell's text maps to a flag: "محاسبه شود" gives 1,
                                        // and a null cell, "محاسبه نشود" or any other text gives
                                        // 0.
                                        long afValue = 0L;
                                        if (this.grid1["af", row].Value == null)
                                        {
                                            afValue = 0L;
                                        }
                                        else if (this.grid1["af", row].Value.ToString() == "محاسبه نشود")
                                        {
                                            afValue = 0L;
                                        }
                                        else if (this.grid1["af", row].Value.ToString() == "محاسبه شود")
                                        {
                                            afValue = 1L;
                                        }
                                        MainDB.FactorBody.FactorBody_af = afValue;
                                        MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(this.grid1["bigUnitQuantity", row].Tag);
                                        // An empty description is written back as "" so the
                                        // ToString call on the next line has a value.
                                        if (this.grid1["description", row].Value == null)
                                        {
                                            this.grid1["description", row].Value = "";
                                        }
                                        MainDB.FactorBody.FactorBody_description = this.grid1["description", row].Value.ToString();
                                        MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(this.grid1["afPart1Percent", row].Value);
                                        MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(this.grid1["afPart2Percent", row].Value);
                                        MainDB.FactorBody.FactorBody_headerCode = newHeaderPK;
                                        MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(this.grid1["littleUnitQuantity", row].Tag);
                                        MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(this.grid1["kalaPK", row].Value);
                                        MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(this.grid1["takhfifPrice", row].Tag);
                                        MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(this.grid1["takhfiftype", row].Value);
                                        MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(this.grid1["totalPrice1", row].Tag);
                                        MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(this.grid1["totalPrice2", row].Tag);
                                        MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(this.grid1["totalPrice3", row].Tag);
                                        MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(this.grid1["afpercent", row].Value);
                                        MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(this.grid1["afPrice", row].Tag);
                                        // Rounded with Math.Round's default to-even rule, so a Tag
                                        // of 1234.5 stores 1234 and 1235.5 stores 1236.
                                        MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(Math.Round(Convert.ToDouble(this.grid1["uniqPrice", row].Tag)));
                                        MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(this.grid1["vahedPK", row].Value);
                                        MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(this.grid1["quan", row].Value);
                                        MainDB.FactorBody.FactorBody_fpCode = this.fpCode1;
                                        MainDB.FactorBody.FactorBody_radif = Convert.ToInt64(this.grid1["radif", row].Value);
                                        MainDB.FactorBody.FactorBody_recordType = "factor";
                                        MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(this.grid1["minForooshPrice", row].Value);
                                        MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(this.grid1["canSaveZeroPrice", row].Value);
                                        MainDB.FactorBody.FactorBody_kharidPrice = Convert.ToDouble(this.grid1["kharidPrice", row].Value);
                                        MainDB.FactorBody.FactorBody_sood = Convert.ToDouble(this.grid1["sood", row].Value);
                                        MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
                                    }
                                    // Called only after the header and all its body rows are
                                    // stored, with "insert" as the action.
                                    Public.TablesRec.factorHeaderRec(newHeaderPK, "insert", this.fpCode1);
                                    string ekAccountSQL = string.Empty;
                                    // Reloads the invoice list through combo2_Refresh. The list
                                    // holds headers of this type and of 'pishfactorforoosh' in
                                    // this period, joined to their contact and sorted by code
                                    // descending, so the new invoice comes first.
                                    ekAccountSQL = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName,contacts.code as customerCode FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + this.fpCode1 + ") AND (FactorHeader.factorType = '" + this.factorType + "'  or FactorHeader.factorType = 'pishfactorforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                    this.combo2_Refresh(ekAccountSQL);
                                    this.ErsalToCRM();
                                    // ErsalToCRM runs first. One less than Class1.maxNumber's
                                    // result for CRMTasksShenavar is then stored as the header's
                                    // expk, with exType 'crmShenavar'.
                                    long maxPK = Public.Class1.maxNumber("session", "CRMTasksShenavar", Public.PublicVars.fpCode) - 1L;
                                    action.PublicIUDThread(string.Concat(new object[] { "update factorHeader set expk = ", maxPK, ",exType = 'crmShenavar' where pk = ", newHeaderPK }), Public.PublicVars.publicConString);
                                    MessageBox.Show("فاکتور با شماره " + factorCode + " ثبت شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                }
                                else
                                {
                                    // Reached when the typed number already belongs to a header of
                                    // this type in this period. The box gets focus so the user can
                                    // pick another number.
                                    MessageBox.Show("کد فاکتور قبلا ثبت شده است ، لطفا کد دیگری وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    this.nTextBox1.Focus();
                                }
                            }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        if (this.status == "edit")
                        {
                            try
                            {
                                // Moves the current cell to the first column of its row so editing
                                // in the active cell ends before values are read. A missing
                                // current cell is ignored.
                                this.grid1.CurrentCell = this.grid1[0, this.grid1.CurrentCell.RowIndex];
                            }
                            catch
                            {
                            }
                            if (this.goEdit)
                            {
                                // CheckDataEdit runs before the password prompt, but both results
                                // are checked only after the dialog closes. A missing edit
                                // permission is reported first, and a failed data check then
                                // returns silently.
                                this.CheckDataEdit();
                                new GetPassword("pishfactorquickedit", 0L).ShowDialog();
                                if (!this.hasPermitToEditFactor)
                                {
                                    MessageBox.Show("شما امکان ویرایش فاکتور را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                                    return;
                                }
                                if (!this.checkDataStatus)
                                {
                                    return;
                                }
                                DataTable editTable = new DataTable();
                                // Rows removed from the grid during the edit are deleted by key
                                // now. The list is then cleared so a later save doesn't repeat the
                                // deletes.
                                if (this.deletedRowsPK.Count > 0)
                                {
                                    for (int i = 0; i < this.deletedRowsPK.Count; i++)
                                    {
                                        Public.DBManagement.MainAction.PublicIUD("delete from factorBody where pk = " + Convert.ToInt64(this.deletedRowsPK[i]) + " and fpCode = " + this.fpCode1);
                                    }
                                    this.deletedRowsPK.Clear();
                                }
                                // Rewrites every editable header field of the invoice selected in
                                // grid2, matched on fpCode, its pk and either factor type. Text
                                // goes through EscapeSqlText and decimals through SqlNumber. The
                                // stored date is the calendar date plus calendar2.Tag as the time,
                                // and shenavar is rebuilt from shenavarTbl.
                                Public.DBManagement.MainAction.PublicIUD(string.Concat(new object[] { "update factorHeader set customerPK = ", Convert.ToInt64(this.nameTxt.Tag), " ,code = ", Convert.ToInt64(this.nTextBox1.SimpleText), ", date = '", EscapeSqlText(this.calendar2.GetDate()), " ", EscapeSqlText(this.calendar2.Tag), "', time = '", EscapeSqlText(this.calendar2.Tag), "', takhfifTypeall = ", this.comboBox3.SelectedIndex, " , takhfifPriceAll = ", SqlNumber(this.nTextBox2.SimpleText), " , ashkhasName = '", EscapeSqlText(this.ashkhasName), "',hazinehPrice = ", SqlNumber(this.label25.Tag), ",hazinehDescription = '", EscapeSqlText(this.hazinehDescription), "',hazinehType = ", this.comboBox5.SelectedIndex, ",shenavar = '", EscapeSqlText(Public.Class1.MakeShenavarToString(this.shenavarTbl)), "' , hazinehValue = ", SqlNumber(this.nTextBox4.SimpleText), ",description = '", EscapeSqlText(this.textBox1.Text.Trim()), "',tasviyehDate  = '", EscapeSqlText(this.calendar1.GetDate()), "',panevisPK = ", panevisPK, ",panevisText = '", EscapeSqlText(panevisText), "' where fpCode = ", this.fpCode1, " and pk = ", Convert.ToInt64(this.grid2["pk2", this.grid2.CurrentCell.RowIndex].Value), " and (factortype = '", this.factorType, "' or factorType = 'pishfactorforoosh')" }));

                                // The log entry notes the previous customer name and factor number
                                // only when they changed. For example, a new number adds " | شماره
                                // فاکتور قدیم : " followed by the original number.
                                string shmsg = string.Empty;
                                if (this.nameTxt.Text.Trim() != this.firstCustomerName)
                                {
                                    shmsg = " | مشتری قدیم : " + this.firstCustomerName;
                                }
                                if (Convert.ToInt64(this.nTextBox1.SimpleText) != this.firstFactorNo)
                                {
                                    shmsg = shmsg + " | شماره فاکتور قدیم : " + this.firstFactorNo.ToString();
                                }
                                MainDB.UsersHistory.Reset();
                                MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                MainDB.UsersHistory.UsersHistory_description = ("اصلاح " + Public.Class1.GetFactorType(this.factorType) + " شماره " + this.nTextBox1.SimpleText) + " | مشتری : " + ((((this.nameTxt.Text.Trim() + " " + this.familyTxt.Text.Trim() + " " + this.companyTxt.Text.Trim()).Trim() + " | مبلغ : ") + this.label9.Text.Trim()) + " " + shmsg);
                                MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                MainDB.UsersHistory.UsersHistory_fpCode = this.fpCode1;
                                MainDB.UsersHistory.UsersHistory_source = "kfFactor";
                                MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
                                int row = 0;
                                long afValue = 0L;
                                // As in the insert path the last grid row is skipped, and each row
                                // may first get a new product key from SubmitNewProduct.
                                for (row = 0; row < (this.grid1.Rows.Count - 1); row++)
                                {
                                    errorRow = row;
                                    if (this.grid1["kalaPK", row].Value == null)
                                    {
                                        this.grid1["kalapk", row].Value = this.SubmitNewProduct(row);
                                    }
                                    else if ((this.grid1["kalaPK", row].Value.ToString() == string.Empty) || (this.grid1["kalaPK", row].Value.ToString() == "0"))
                                    {
                                        this.grid1["kalapk", row].Value = this.SubmitNewProduct(row);
                                    }
                                    // Only rows whose edited cell is "1" are written. Other rows
                                    // are left unchanged in the database.
                                    if (this.grid1["edited", row].Value.ToString() == "1")
                                    {
                                        // Here an empty af cell also maps to 0, as do null and
                                        // "محاسبه نشود", while "محاسبه شود" gives 1. The result
                                        // feeds the af column of the UPDATE below.
                                        if (this.grid1["af", row].Value == null)
                                        {
                                            afValue = 0L;
                                        }
                                        else if (this.grid1["af", row].Value.ToString() == string.Empty)
                                        {
                                            afValue = 0L;
                                        }
                                        else if (this.grid1["af", row].Value.ToString() == "محاسبه نشود")
                                        {
                                            afValue = 0L;
                                        }
                                        else if (this.grid1["af", row].Value.ToString() == "محاسبه شود")
                                        {
                                            afValue = 1L;
                                        }
                                        // A row with no pk is new in this edit and is inserted
                                        // under this.headerPK. A row with a pk updates its
                                        // existing factorBody record.
                                        if (this.grid1["pk", row].Value == null)
                                        {
                                            MainDB.FactorBody.Reset();
                                            long afFlag = 0L;
                                            if (this.grid1["af", row].Value == null)
                                            {
                                                afFlag = 0L;
                                            }
                                            else if (this.grid1["af", row].Value.ToString() == "محاسبه نشود")
                                            {
                                                afFlag = 0L;
                                            }
                                            else if (this.grid1["af", row].Value.ToString() == "محاسبه شود")
                                            {
                                                afFlag = 1L;
                                            }
                                            MainDB.FactorBody.FactorBody_af = afFlag;
                                            MainDB.FactorBody.FactorBody_bigUnitquantity = Convert.ToDouble(this.grid1["bigUnitQuantity", row].Tag);
                                            if (this.grid1["description", row].Value == null)
                                            {
                                                this.grid1["description", row].Value = "";
                                            }
                                            MainDB.FactorBody.FactorBody_description = this.grid1["description", row].Value.ToString();
                                            MainDB.FactorBody.FactorBody_headerCode = this.headerPK;
                                            MainDB.FactorBody.FactorBody_afPart1Percent = Convert.ToDouble(this.grid1["afPart1Percent", row].Value);
                                            MainDB.FactorBody.FactorBody_afPart2Percent = Convert.ToDouble(this.grid1["afPart2Percent", row].Value);
                                            MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(this.grid1["littleUnitQuantity", row].Tag);
                                            MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(this.grid1["kalaPK", row].Value);
                                            MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(this.grid1["takhfifPrice", row].Tag);
                                            MainDB.FactorBody.FactorBody_takhfifType = Convert.ToInt64(this.grid1["takhfiftype", row].Value);
                                            MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(this.grid1["totalPrice1", row].Tag);
                                            MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(this.grid1["totalPrice2", row].Tag);
                                            MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(this.grid1["totalPrice3", row].Tag);
                                            MainDB.FactorBody.FactorBody_afPercent = Convert.ToDouble(this.grid1["afpercent", row].Value);
                                            MainDB.FactorBody.FactorBody_afPrice = Convert.ToDouble(this.grid1["afPrice", row].Tag);
                                            MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(Math.Round(Convert.ToDouble(this.grid1["uniqPrice", row].Tag)));
                                            MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(this.grid1["vahedPK", row].Value);
                                            MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(this.grid1["quan", row].Value);
                                            MainDB.FactorBody.FactorBody_minForooshPrice = Convert.ToDouble(this.grid1["minForooshPrice", row].Value);
                                            MainDB.FactorBody.FactorBody_fpCode = this.fpCode1;
                                            MainDB.FactorBody.FactorBody_radif = Convert.ToInt64(this.grid1["radif", row].Value);
                                            MainDB.FactorBody.FactorBody_recordType = "factor";
                                            MainDB.FactorBody.FactorBody_canSaveZeroPrice = Convert.ToInt64(this.grid1["canSaveZeroPrice", row].Value);
                                            MainDB.FactorBody.FactorBody_kharidPrice = Convert.ToDouble(this.grid1["kharidPrice", row].Value);
                                            MainDB.FactorBody.FactorBody_sood = Convert.ToDouble(this.grid1["sood", row].Value);
                                            // Uses the same Reset, set, Insert order on the static
                                            // FactorBody staging object as the new-invoice path.
                                            MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
                                        }
                                        else
                                        {
                                            // Writes the row's values back in one UPDATE, matched
                                            // by fpCode and the row's pk. Decimal values go
                                            // through SqlNumber and the description through
                                            // EscapeSqlText.
                                            Public.DBManagement.MainAction.PublicIUD(string.Concat(new object[] { "update factorBody set productPK = ", Convert.ToInt64(this.grid1["kalaPK", row].Value), ", unitPK = ", Convert.ToInt64(this.grid1["vahedPK", row].Value), ", bigUnitQuantity = ", SqlNumber(this.grid1["bigUnitQuantity", row].Tag), " , littleUnitQuantity = ", SqlNumber(this.grid1["littleUnitQuantity", row].Tag), " , uniqPrice = ", SqlNumber(this.grid1["uniqPrice", row].Tag), " , totalPrice1 =  ", SqlNumber(this.grid1["totalPrice1", row].Tag), " ,radif = ", Convert.ToInt64(this.grid1["radif", row].Value), ", takhfifType = ", Convert.ToInt64(this.grid1["takhfifType", row].Value), " , takhfifPrice = ", SqlNumber(this.grid1["takhfifPrice", row].Tag), " , totalPrice2 = ", SqlNumber(this.grid1["totalPrice2", row].Tag), ", totalPrice3 = ", SqlNumber(this.grid1["totalPrice3", row].Tag), ", description = '", EscapeSqlText(this.grid1["description", row].Value), "', afPrice = ", SqlNumber(this.grid1["afPrice", row].Tag), ",kharidPrice = ", SqlNumber(this.grid1["kharidPrice", row].Tag), ",sood = ", SqlNumber(this.grid1["sood", row].Tag), ", canSaveZeroPrice = ", Convert.ToInt64(this.grid1["canSaveZeroPrice", row].Value), ", quantity = ", SqlNumber(this.grid1["quan", row].Value), " , afpercent = ", SqlNumber(this.grid1["afpercent", row].Value), ", af = ", afValue, "  where fpCode = ", this.fpCode1, " and  pk = ", Convert.ToInt64(this.grid1["pk", row].Value) }));
                                        }
                                    }
                                }
                                // Called after every changed row is written, with this.headerPK
                                // and "update" as the action.
                                Public.TablesRec.factorHeaderRec(this.headerPK, "update", this.fpCode1);
                                string refreshSQL = string.Empty;
                                refreshSQL = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName,contacts.code as customerCode FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = " + this.fpCode1 + ") AND (FactorHeader.factorType = '" + this.factorType + "' or FactorHeader.factorType = 'pishfactorforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                                // Reloads the invoice list with the same query as after an insert,
                                // so the edited code and customer appear right away.
                                this.combo2_Refresh(refreshSQL);
                                Public.Class1.SuccessMessage();
                            }
                            else
                            {
                                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        // Cleared after either branch, so the next save does neither an insert nor
                        // an update until status is set again.
                        this.status = string.Empty;
                    }
                    // Runs after any pass that didn't return early, including the empty-date case.
                    // It clears the resid/havaleh state, sets dontDoActions and clicks
                    // toolStripButton1.
                    this.residHavalehStatus = string.Empty;
                    this.residHavalehDate = string.Empty;
                    this.dontDoActions = true;
                    this.toolStripButton1.PerformClick();

                    // Cleared so the next save starts without a customer key and doesn't reuse
                    // this one.
                    this.nameTxt.Tag = null;
                }
                catch (Exception exception)
                {
                    // errorRow + 1 turns the 0-based grid index into the row number the user sees.
                    MessageBox.Show(exception.Message + Environment.NewLine + "line : " + (errorRow + 1));
                }
                // Lowered after the inner block whether it finished or its catch ran.
                this.dontDoActionWhenSaving = false;
            }
            catch (Exception exception2)
            {
                // Catches failures outside the inner block, such as conversions in the opening
                // checks, and shows only the message.
                MessageBox.Show(exception2.Message);
            }
        }

        /// <summary>
        /// Makes a value usable inside a quoted SQL literal. Null becomes an empty string, and each
        /// single quote is doubled, so it's becomes it''s.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Formats a number for SQL text with "." as the decimal separator whatever the current
        /// culture. The "R" round-trip format keeps the full value, so 0.1 gives "0.1" and 1e20
        /// gives "1E+20". Null gives "0", while a string that can't be parsed as a number throws.
        /// </summary>
        private static string SqlNumber(object value)
        {
            return Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
