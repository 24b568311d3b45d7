/*
 * Fills the reception form from a vehicle's earlier reception records and handles several grid and
 * key events on the same form. Pressing Enter on comboBox11 finds the chassis numbers received for
 * the chosen customer. With one match it calls GetInfo2 at once; with more it fills grid9, and
 * choosing a row goes through Grid9_Select into GetInfo2. The receptionCustomerHistory setting for
 * the current fpCode is read in both places and decides whether stored PKs are used as they are or
 * mapped to this year's PKs through publicCode. The rest keeps the shared khedmatToUser table and
 * vahedUsers array in step with the ticks in grid7, grid10 and grid11.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;
namespace CarFix
{
    public partial class Reception : Form
    {
        /// <summary>
        /// Loads the newest reception of the given chassis number into the form's text boxes and
        /// combos, then locks the combos. Errors from the queries or from empty result tables are
        /// caught and shown as a message box.
        /// </summary>
        private void GetInfo2(string shasiNo)
        {
            try
            {
                // Doubles each single quote so the chassis number stays inside the quoted SQL
                // literal; a value such as AB'1 is sent as AB''1. A null argument becomes an empty
                // string.
                string safeShasiNo = (shasiNo ?? string.Empty).Replace("'", "''");
                DataTable settingSefaresh = new DataTable();
                // receptionCustomerHistory picks the search scope. "1" limits the search to the
                // current fpCode (current year) and "2" searches every year. The checks below assume this
                // settings row exists, and the Enter handler checks that before calling here.
                settingSefaresh = Public.DBManagement.MainAction.PublicSelect("select receptionCustomerHistory from settingCarfix where fpCode = " + Public.PublicVars.fpCode);
                DataTable maxDate = new DataTable();
                // With any value other than "1" or "2", maxDate keeps no rows, so reading Rows[0]
                // further down throws and the outer catch shows the message.
                if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                {
                    maxDate = Public.DBManagement.MainAction.PublicSelect("select max(pdate) as maxDate from carreception where shasiNo = '" + safeShasiNo + "' and fpCode = " + Public.PublicVars.fpCode); 
                }
                if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                {
                    maxDate = Public.DBManagement.MainAction.PublicSelect("select max(pdate) as maxDate from carreception where shasiNo = '" + safeShasiNo + "'");
                }
                                
                DataTable dt = new DataTable();
                // Takes every reception of this chassis on its latest date, ordered by time, so
                // the last row is the latest visit that day. If the chassis has no receptions,
                // max(pdate) comes back as NULL, the date compares as an empty string, and when dt
                // has no rows the form is left unchanged.
                dt = Public.DBManagement.MainAction.PublicSelect("select year,getFactoryDate,guaranteeTypePK,typePK,colorPK,tipPK,classPK,modelPK,brandPK,bimehPK,getFactoryDate,guaranteeNo,pelakSayer,pelakIran1,pelakIran2,pelakIran3,pelakIran4,motorNo,ssc,vin,pk,fpCode,shasiNo from carreception where shasiNo = '" + safeShasiNo + "' and pdate = '" + maxDate.Rows[0]["maxdate"].ToString().Replace("'", "''") + "' order by pdate,ptime");
                if (dt.Rows.Count > 0)
                {
                    // The text fields come from the first row of dt, while in current-year mode
                    // the combos below use the last row.
                    textBox6.Text = shasiNo;
                    textBox15.Text = dt.Rows[0]["vin"].ToString();
                    textBox1.Text = dt.Rows[0]["year"].ToString();
                    textBox17.Text = dt.Rows[0]["ssc"].ToString();
                    textBox7.Text = dt.Rows[0]["motorNo"].ToString();
                    nTextBox2.Text = dt.Rows[0]["PelakIran1"].ToString();
                    nTextBox3.Text = dt.Rows[0]["PelakIran3"].ToString();
                    nTextBox4.Text = dt.Rows[0]["PelakIran4"].ToString();
                    // Text is set first, and the loop then selects the item whose text equals the
                    // stored pelakIran2 exactly.
                    comboBox6.Text = dt.Rows[0]["pelakIran2"].ToString();
                    for (int i = 0; i < comboBox6.Items.Count; i++)
                        if (comboBox6.Items[i].ToString() == dt.Rows[0]["pelakIran2"].ToString())
                        {
                            comboBox6.SelectedIndex = i;
                            break;
                        }
                    textBox8.Text = dt.Rows[0]["PelakSayer"].ToString();
                    nTextBox6.Text = dt.Rows[0]["guaranteeNo"].ToString();
                    // An empty start date leaves calendar3 at its current value.
                    if (dt.Rows[0]["getFactoryDate"].ToString() != string.Empty) //تاریخ شروع گارانتی
                    {
                        calendar3.SetDate(dt.Rows[0]["getFactoryDate"].ToString());
                    }
                    // All-years mode: the stored typePK may belong to another year, so its
                    // publicCode is read and the row with the same publicCode in the current
                    // fpCode gives the PK to select.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from cartype where pk = " + dt.Rows[0]["typePK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            DataTable dtpk = new DataTable();
                            // For example, typePK 57 from an older year with publicCode 12 leads
                            // to the current-year cartype row with publicCode 12, say pk 203, and
                            // the comboBox1 item whose combo1PK entry is 203 is selected. If no
                            // current-year row has that publicCode, dtpk.Rows[0] throws and the
                            // outer catch shows the message, so the later combos are not set.
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from cartype where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                            // combo1PK is indexed in step with comboBox1.Items, so the matching
                            // index is also the item to select.
                            for (int i = 0; i < comboBox1.Items.Count; i++)
                                if (combo1PK[i].ToString() == dtpk.Rows[0]["PK"].ToString())
                                {
                                    comboBox1.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    // Current-year mode: the PK stored on the last row of dt already belongs to
                    // this fpCode and is matched directly against combo1PK.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        for (int i = 0; i < comboBox1.Items.Count; i++)
                            if (combo1PK[i].ToString() == dt.Rows[dt.Rows.Count - 1]["typePK"].ToString())
                            {
                                comboBox1.SelectedIndex = i;
                                break;
                            }
                    }
                    // Brand follows the same two paths as type: publicCode mapping into the
                    // current fpCode in all-years mode, direct match of the last row's brandPK in
                    // current-year mode.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        // As with type, the source PK comes from the first row of dt.
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carbrand where pk = " + dt.Rows[0]["brandPK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carbrand where publicCode = "+dtPublicCode.Rows[0]["publicCode"] + " and fpCode ="+Public.PublicVars.fpCode);
                            for (int i = 0; i < comboBox2.Items.Count; i++)
                                if (combo2PK[i].ToString() == dtpk.Rows[0]["PK"].ToString())
                                {
                                    comboBox2.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        for (int i = 0; i < comboBox2.Items.Count; i++)
                            if (combo2PK[i].ToString() == dt.Rows[dt.Rows.Count - 1]["brandPK"].ToString())
                            {
                                comboBox2.SelectedIndex = i;
                                break;
                            }
                    }

                    // Model is resolved through carModel in the same way, with the result selected
                    // in comboBox3 through combo3PK.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carModel where pk = " + dt.Rows[0]["modelPK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carModel where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                            for (int i = 0; i < comboBox3.Items.Count; i++)
                                if (combo3PK[i].ToString() == dtpk.Rows[0]["PK"].ToString())
                                {
                                    comboBox3.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        for (int i = 0; i < comboBox3.Items.Count; i++)
                            if (combo3PK[i].ToString() == dt.Rows[dt.Rows.Count-1]["modelPK"].ToString())
                            {
                                comboBox3.SelectedIndex = i;
                                break;
                            }
                    }

                    // Class is resolved through carClass into comboBox4 through combo4PK.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carclass where pk = " + dt.Rows[0]["classPK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carClass where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                            for (int i = 0; i < comboBox4.Items.Count; i++)
                                if (combo4PK[i].ToString() == dtpk.Rows[0]["PK"].ToString())
                                {
                                    comboBox4.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        for (int i = 0; i < comboBox4.Items.Count; i++)
                            if (combo4PK[i].ToString() == dt.Rows[dt.Rows.Count-1]["classPK"].ToString())
                            {
                                comboBox4.SelectedIndex = i;
                                break;
                            }
                    }
                    // Tip is resolved through carTip into comboBox5 through combo5PK.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carTip where pk = " + dt.Rows[0]["tipPK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carTip where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                            for (int i = 0; i < comboBox5.Items.Count; i++)
                                if (combo5PK[i].ToString() == dtpk.Rows[0]["PK"].ToString())
                                {
                                    comboBox5.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        for (int i = 0; i < comboBox5.Items.Count; i++)
                            if (combo5PK[i].ToString() == dt.Rows[dt.Rows.Count-1]["tipPK"].ToString())
                            {
                                comboBox5.SelectedIndex = i;
                                break;
                            }
                    }
                    // Colour is resolved through carColor into comboBox7 through combo7PK.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carColor where pk = " + dt.Rows[0]["colorPK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carColor where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                            for (int i = 0; i < comboBox7.Items.Count; i++)
                                if (combo7PK[i].ToString() == dtpk.Rows[0]["PK"].ToString())
                                {
                                    comboBox7.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        for (int i = 0; i < comboBox7.Items.Count; i++)
                            if (combo7PK[i].ToString() == dt.Rows[dt.Rows.Count-1]["colorPK"].ToString())
                            {
                                comboBox7.SelectedIndex = i;
                                break;
                            }
                    }
                    // Guarantee type is resolved through carguarantee into comboBox8 through
                    // combo8PK.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carguarantee where pk = " + dt.Rows[0]["guaranteeTypePK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carguarantee where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                            for (int i = 0; i < comboBox8.Items.Count; i++)
                                if (combo8PK[i].ToString() == dtpk.Rows[0]["pk"].ToString())
                                {
                                    comboBox8.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        for (int i = 0; i < comboBox8.Items.Count; i++)
                            if (combo8PK[i].ToString() == dt.Rows[dt.Rows.Count-1]["guaranteeTypePK"].ToString())
                            {
                                comboBox8.SelectedIndex = i;
                                break;
                            }
                    }
                    // Insurance is resolved through carBimeh into comboBox9 through combo9PK.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carBimeh where pk = " + dt.Rows[0]["bimehPK"]);
                        if (dtPublicCode.Rows.Count > 0)
                        {
                            dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carBimeh where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                            for (int i = 0; i < comboBox9.Items.Count; i++)
                                if (combo9PK[i].ToString() == dtpk.Rows[0]["PK"].ToString())
                                {
                                    comboBox9.SelectedIndex = i;
                                    break;
                                }
                        }
                    }
                    // In current-year mode the carBimeh lookups still run when bimehPK is set, but
                    // the match below uses the stored bimehPK directly. dtpk is read only when a
                    // carBimeh row was found.
                    if (settingSefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")
                    {
                        DataTable dtPublicCode = new DataTable();
                        DataTable dtpk = new DataTable();
                        if (dt.Rows[0]["bimehPK"].ToString() != string.Empty)
                        {
                            dtPublicCode = Public.DBManagement.MainAction.PublicSelect("select publicCode from carBimeh where pk = " + dt.Rows[0]["bimehPK"]);
                            if (dtPublicCode.Rows.Count > 0)
                                dtpk = Public.DBManagement.MainAction.PublicSelect("select pk from carBimeh where publicCode = "+dtPublicCode.Rows[0]["publicCode"] +" and fpCode ="+Public.PublicVars.fpCode);
                        }
                        // A blank bimehPK matches only a combo9PK entry whose text is also empty,
                        // so otherwise comboBox9 keeps its current selection.
                        for (int i = 0; i < comboBox9.Items.Count; i++)
                            if (combo9PK[i].ToString() == dt.Rows[dt.Rows.Count - 1]["bimehPK"].ToString())
                            {
                                comboBox9.SelectedIndex = i;
                                break;
                            }
                    }
                    // Both buttons are enabled first, so a failure anywhere in this block is
                    // swallowed and leaves them enabled.
                    try
                    {
                        buttonX1.Enabled = true;
                        toolStripButton9.Enabled = true;
                        DataTable dtPrev = new DataTable();
                        dtPrev = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);
                        // With no PrevDateUsers rows for this fpCode, no date restriction applies
                        // and the buttons stay enabled.
                        if (dtPrev.Rows.Count == 0)
                        {
                            buttonX1.Enabled = true;
                            toolStripButton9.Enabled = true;
                        }
                        else
                        {
                            // Otherwise the calendar2 date is passed through
                            // ConvertShamsiDateToMiladiDate and checked for the current userPK. A
                            // false result disables both buttons.
                            if (Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), Public.PublicVars.userPK) == false)
                            {
                                buttonX1.Enabled = false;
                                toolStripButton9.Enabled = false;
                            }
                        }
                    }
                    catch
                    { }
                    // After the history is loaded, all nine combos are locked, and grid9 is hidden
                    // in case this call came from the multi-match list.
                    comboBox1.Enabled = comboBox2.Enabled = comboBox3.Enabled = comboBox4.Enabled = comboBox5.Enabled = comboBox6.Enabled = comboBox7.Enabled = comboBox8.Enabled = comboBox9.Enabled = false;
                    grid9.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
        }
        /// <summary>
        /// Returns the cartype description for the PK in the current fpCode, or an empty string
        /// when no row exists.
        /// </summary>
        private static string GetType(long pk)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select description from cartype where pk = " + pk + " and fpCode = " + Public.PublicVars.fpCode);
            if (dt.Rows.Count < 1)
                return "";
            return dt.Rows[0]["description"].ToString();
        }
        /// <summary>
        /// Same lookup against carBrand: description for the PK in the current fpCode, or an empty
        /// string.
        /// </summary>
        private static string GetBrand(long pk)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select description from carBrand where pk = " + pk + " and fpCode = " + Public.PublicVars.fpCode);
            if (dt.Rows.Count < 1)
                return "";
            return dt.Rows[0]["description"].ToString();
        }
        /// <summary>
        /// Same lookup against carModel: description for the PK in the current fpCode, or an empty
        /// string.
        /// </summary>
        private static string GetModel(long pk)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect("select description from carModel where pk = " + pk + " and fpCode = " + Public.PublicVars.fpCode);
            if (dt.Rows.Count < 1)
                return "";
            return dt.Rows[0]["description"].ToString();
        }
        /// <summary>
        /// Loads the chassis number in grid9's current row. It hides the grid even when GetInfo2
        /// found nothing or failed, then moves focus to comboBox1 so entry goes on from the type
        /// combo.
        /// </summary>
        private void Grid9_Select()
        {
            GetInfo2(grid9["shasiNo",grid9.CurrentCell.RowIndex].Value.ToString());
            grid9.Visible = false;
            comboBox1.Focus();
            comboBox1.Select();
        }

        /// <summary>
        /// Enter on the customer combo offers to load the customer's last reception. F5 opens the
        /// new-contact dialog through buttonX5.
        /// </summary>
        private void comboBox11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    // The Yes/No question defaults to No, so pressing Enter again does not load
                    // history by accident. Answering No only moves focus to comboBox1.
                    if (MessageBox.Show("آیا می خواهید بخشی از اطلاعات آخرین سند پذیرش این مشتری فراخوانی شود؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        DataTable dtContact = new DataTable();
                        DataTable sefaresh = new DataTable();
                        sefaresh = Public.DBManagement.MainAction.PublicSelect("select receptionCustomerHistory from settingCarfix where fpCode = " + Public.PublicVars.fpCode);
                        // This is the check GetInfo2 relies on: without a settings row for this
                        // fpCode, a warning is shown and nothing is loaded.
                        if (sefaresh.Rows.Count == 0)
                        {
                            MessageBox.Show("اینکه از سال مالی جاری اطلاعات بگیرد و یا از تمام سال ها مشخص نشده، لطفا در تنظیمات تعمیرگاه این گزینه را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            return;
                        }
                        if (sefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "1")//سال جاری
                        {
                            DataTable dt = new DataTable();
                            DataTable dpk = new DataTable();
                            // The query selects distinct (shasiNo, customerPK, fpCode) rows for
                            // the selected customer's PK, so one chassis received in two different
                            // fpCodes gives two rows in the list.
                            dpk = Public.DBManagement.MainAction.PublicSelect("select distinct shasiNo,customerPK,fpCode from carreception where customerPK =  " + combo11PK[comboBox11.SelectedIndex]);
                            if (dpk.Rows.Count < 1)
                            {
                                MessageBox.Show("قبلا هیچ سند پذیرشی ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                comboBox1.Focus();
                            }
                            else
                            {
                                // With exactly one row GetInfo2 runs directly. With more, the user
                                // picks one from grid9.
                                if (dpk.Rows.Count > 1)
                                {
                                    grid9.Rows.Clear();
                                    // All grid rows are added up front and filled by index. When
                                    // the detail query finds nothing, the row is skipped and stays
                                    // blank.
                                    grid9.Rows.Add(dpk.Rows.Count);
                                    for (int i = 0; i < dpk.Rows.Count; i++)
                                    {
                                        dt = Public.DBManagement.MainAction.PublicSelect("select * from carreception where shasiNo = '" + dpk.Rows[i]["shasiNo"].ToString().Replace("'", "''") + "' and customerPK = " + dpk.Rows[i]["customerPK"] + " and fpCode = " + dpk.Rows[i]["fpCode"]);
                                        if (dt.Rows.Count < 1)
                                            continue;
                                        grid9["shasiNo", i].Value = dt.Rows[0]["shasiNo"].ToString().ToUpper();
                                        grid9["motorNo", i].Value = dt.Rows[0]["motorNo"].ToString().ToUpper();
                                        grid9["fpCode", i].Value = Public.Class1.GetFPName(Convert.ToInt64(dt.Rows[0]["fpCode"]));
                                        // The car column joins the type, brand and model names
                                        // with spaces, each name resolved in that row's own fpCode
                                        // rather than the current one.
                                        grid9["car", i].Value = Public.Class1.GetCarfixTypeName(Convert.ToInt64(dt.Rows[0]["typePK"]), Convert.ToInt64(dt.Rows[0]["fpCode"])) + " " + Public.Class1.GetCarfixBrandName(Convert.ToInt64(dt.Rows[0]["brandPK"]), Convert.ToInt64(dt.Rows[0]["fpCode"])) + " " + Public.Class1.GetCarfixModelName(Convert.ToInt64(dt.Rows[0]["modelPK"]), Convert.ToInt64(dt.Rows[0]["fpCode"]));
                                    }
                                    grid9.Visible = true;
                                    grid9.Select();
                                    grid9.Focus();
                                }
                                else
                                {
                                    GetInfo2(dpk.Rows[0]["shasiNo"].ToString());
                                    comboBox1.Focus();
                                }
                            }
                        }
                        if (sefaresh.Rows[0]["receptionCustomerHistory"].ToString() == "2")//تمام سال ها
                        {
                            // In all-years mode the customer is matched through publicCode,
                            // because the same customer has a separate contacts pk in each year. A
                            // publicCode of 0 ends the handler with no message.
                            if (combo11PublicCode[comboBox11.SelectedIndex] != 0)
                            {
                                dtContact = Public.DBManagement.MainAction.PublicSelect("select pk from contacts where publicCode = " + combo11PublicCode[comboBox11.SelectedIndex]);
                                if (dtContact.Rows.Count > 0)
                                {
                                    string Where = string.Empty;
                                    // Builds an OR list over every contacts pk with that
                                    // publicCode. For example, pks 14 and 88 give " customerPK =
                                    // 14 or customerPK = 88". When no contact matches, nothing
                                    // happens.
                                    for (int i = 0; i < dtContact.Rows.Count; i++)
                                    {
                                        if (i == 0)
                                        {
                                            Where = " customerPK = " + dtContact.Rows[i]["pk"];
                                        }
                                        else
                                        {
                                            Where = Where + " or customerPK = " + dtContact.Rows[i]["pk"];
                                        }
                                    }
                                    DataTable dt = new DataTable();
                                    DataTable dpk = new DataTable();
                                    // From here the flow matches current-year mode: no rows gives
                                    // a message, one row calls GetInfo2, more rows fill grid9 for
                                    // a choice.
                                    dpk = Public.DBManagement.MainAction.PublicSelect("select distinct shasiNo,customerPK,fpCode from carreception where " + Where);
                                    if (dpk.Rows.Count < 1)
                                    {
                                        MessageBox.Show("قبلا هیچ سند پذیرشی ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        comboBox1.Focus();
                                    }
                                    else
                                    {
                                        if (dpk.Rows.Count > 1)
                                        {
                                            grid9.Rows.Clear();
                                            grid9.Rows.Add(dpk.Rows.Count);
                                            for (int i = 0; i < dpk.Rows.Count; i++)
                                            {
                                                dt = Public.DBManagement.MainAction.PublicSelect("select * from carreception where shasiNo = '" + dpk.Rows[i]["shasiNo"].ToString().Replace("'", "''") + "' and customerPK = " + dpk.Rows[i]["customerPK"] + " and fpCode = " + dpk.Rows[i]["fpCode"]);
                                                if (dt.Rows.Count < 1)
                                                    continue;
                                                grid9["shasiNo", i].Value = dt.Rows[0]["shasiNo"].ToString().ToUpper();
                                                grid9["motorNo", i].Value = dt.Rows[0]["motorNo"].ToString().ToUpper();
                                                grid9["fpCode", i].Value = Public.Class1.GetFPName(Convert.ToInt64(dt.Rows[0]["fpCode"]));
                                                grid9["car", i].Value = Public.Class1.GetCarfixTypeName(Convert.ToInt64(dt.Rows[0]["typePK"]), Convert.ToInt64(dt.Rows[0]["fpCode"])) + " " + Public.Class1.GetCarfixBrandName(Convert.ToInt64(dt.Rows[0]["brandPK"]), Convert.ToInt64(dt.Rows[0]["fpCode"])) + " " + Public.Class1.GetCarfixModelName(Convert.ToInt64(dt.Rows[0]["modelPK"]), Convert.ToInt64(dt.Rows[0]["fpCode"]));
                                            }
                                            grid9.Visible = true;
                                            grid9.Select();
                                            grid9.Focus();
                                        }
                                        else
                                        {
                                            GetInfo2(dpk.Rows[0]["shasiNo"].ToString());
                                            comboBox1.Focus();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                        comboBox1.Focus();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // F5 is checked separately from Enter, so it works whatever the confirmation flow did.
            if (e.KeyCode == Keys.F5)
            {
                buttonX5.PerformClick();
            }
        }

        /// <summary>
        /// Opens the contacts dialog for adding a customer when the user has access to
        /// ContactsSimple1, then reloads the customer combo.
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            if (Public.Class1.HasAccess("ContactsSimple1"))
            {
                Dossiers.Contacts.ContactsSimple1 contacts = new Dossiers.Contacts.ContactsSimple1("customer");
                // These static fields are set before ShowDialog so they are already in place while
                // the dialog runs.
                Dossiers.Contacts.ContactsSimple1.performNew = true;
                Dossiers.Contacts.ContactsSimple1.source = "reception";
                contacts.ShowDialog();
                // The reload runs after the modal dialog closes, so a newly saved customer of the
                // current fpCode appears in comboBox11, ordered by HAFamily, HAName, HOName.
                combo11_Refresh("select HAWorkTel,HAHomeTel,HAMobile,publicCode,pk,code,HAName,haFamily,HOName,haNationalCode,hoEqtesadiCode from contacts where (type = 'customer') and fpCode = " + Public.PublicVars.fpCode + " order by " + " HAFamily,HAName,HOName ");
            }
            else
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// F5 opens CarTools modally and then rebuilds grid6 from its data. Space toggles the tick
        /// of the current row.
        /// </summary>
        private void grid6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                CarDossiers.CarTools asc = new CarDossiers.CarTools();
                asc.ShowDialog();
                Grid6_Refresh();
            }
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid6.Rows.Count > 0)
                    {
                        // An empty tik6 cell converts to false, so the first Space on it sets the
                        // tick to true.
                        if (Convert.ToBoolean(grid6["tik6", grid6.CurrentCell.RowIndex].Value) == false)
                        {
                            grid6["tik6", grid6.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            grid6["tik6", grid6.CurrentCell.RowIndex].Value = false;
                        }
                        try
                        {
                            // After toggling, the last row moves to column 2 of the same row and
                            // any other row moves to column 1 of the next row. Errors from moving
                            // the cell are ignored, so the toggle still stands.
                            if (grid6.Rows.Count - 1 == grid6.CurrentCell.RowIndex)
                            {
                                grid6.CurrentCell = grid6[2, grid6.CurrentCell.RowIndex];
                            }
                            else
                            {
                                grid6.CurrentCell = grid6[1, grid6.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        { }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Choosing in grid11 rewrites the service list for the current grid7 and grid10 pair.
        /// </summary>
        private void Grid11_Select()
        {
            KhedmatToUserDefine();
        }
        /// <summary>
        /// Replaces the khedmatToUser entry for the pair (pk7 of grid7's current row, pk10 of
        /// grid10's current row) with one new row built from the ticked rows of grid11.
        /// </summary>
        private void KhedmatToUserDefine()
        {
            try
            {
                // Rows already stored for this pair are removed first, so the new row below takes
                // their place.
                for (int i = 0; i < khedmatToUser.Rows.Count; i++)
                {
                    if (khedmatToUser.Rows[i]["vahedPK"].ToString() == grid7["pk7", grid7.CurrentCell.RowIndex].Value.ToString() && khedmatToUser.Rows[i]["userPK"].ToString() == grid10["pk10", grid10.CurrentCell.RowIndex].Value.ToString())
                    {
                        khedmatToUser.Rows.RemoveAt(i);
                    }
                }
                string kh = string.Empty;
                // Each ticked grid11 row adds pk11 followed by "-price" when price11 is filled,
                // then "%". For example, pk 5 at 1200 and pk 9 with no price give "5-1200%9%".
                for (int i = 0; i < grid11.Rows.Count; i++)
                {
                    string price = string.Empty;
                    if (Convert.ToBoolean(grid11["tik11", i].Value) == true)
                    {
                        if (grid11["price11", i].Value != null)
                        {
                            if (grid11["price11", i].Value.ToString() != string.Empty)
                            {
                                price = grid11["price11", i].Value.ToString();
                            }
                        }
                        if (price != string.Empty)
                        {
                            kh = kh + grid11["pk11", i].Value.ToString() + "-" + price + "%";
                        }
                        else
                        {
                            kh = kh + grid11["pk11", i].Value.ToString() + "%";
                        }
                    }
                }
                // The row is added even when nothing is ticked, with an empty khedmatPK string for
                // that pair.
                DataRow row;
                row = khedmatToUser.NewRow();
                row["vahedPK"] = Convert.ToInt64(grid7["pk7", grid7.CurrentCell.RowIndex].Value);
                row["userPK"] = Convert.ToInt64(grid10["pk10", grid10.CurrentCell.RowIndex].Value);
                row["khedmatPK"] = kh;
                khedmatToUser.Rows.Add(row);
            }
            catch
            {
                // Any exception, such as a missing current cell or a non-numeric pk, clears the
                // grid11 ticks through Grid11_Tik_Clear.
                Grid11_Tik_Clear();
            }
        }
        /// <summary>
        /// Stores the ticked grid10 users for grid7's current row in vahedUsers, at the same index
        /// as that row.
        /// </summary>
        private void vahedUsersDefine()
        {
            string users = string.Empty;
            for (int i = 0; i < grid10.Rows.Count; i++)
            {
                if (Convert.ToBoolean(grid10["tik10", i].Value) == true)
                {
                    // Each ticked pk10 is followed by "%". Ticks on users 3 and 7 give "3%7%", and
                    // no ticks give an empty string.
                    users = users + grid10["pk10", i].Value + "%";
                }
            }
            vahedUsers[grid7.CurrentCell.RowIndex] = users;
        }
        /// <summary>
        /// Copies the description of grid1's current row into textBox11. Grid2_Select, Grid3_Select
        /// and Grid4_Select below do the same for their own grids.
        /// </summary>
        private void Grid1_Select()
        {
            textBox11.Text = grid1["description1", grid1.CurrentCell.RowIndex].Value.ToString();
        }
        private void Grid2_Select()
        {
            textBox11.Text = grid2["description2", grid2.CurrentCell.RowIndex].Value.ToString();
        }
        private void Grid3_Select()
        {
            textBox11.Text = grid3["description3", grid3.CurrentCell.RowIndex].Value.ToString();
        }
        private void Grid4_Select()
        {
            textBox11.Text = grid4["description4", grid4.CurrentCell.RowIndex].Value.ToString();
        }
    }
}
