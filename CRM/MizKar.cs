/*
 * Runs a user's CRM work desk: a form that checks access on load and then fills its embedded lead,
 * request, appointment, pre-invoice and contact views for the date range held by two calendars.
 * Load checks access, seeds the calendars and restores a saved window size. Shown then decides
 * which manager-only tabs to reveal and passes the range to the child controls, built as "date
 * time" strings from each calendar's date and Tag. The contact grid is rebuilt by Grid1_Refresh,
 * which builds SQL from three type toggles, the search box text and the searchType field, and it
 * runs again after every toggle, keystroke and edit dialog. The static _instance holds the last
 * constructed form, so other code can reach its public refresh methods and date setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;



namespace CRM
{
    public partial class MizKar : Form
    {
        /// <summary>
        /// Holds the most recently constructed form; the constructor assigns it before
        /// InitializeComponent runs.
        /// </summary>
        public static MizKar _instance;
        
        public MizKar()
        {
           
            _instance = this;
            InitializeComponent();
            
           
        }

        /// <summary>
        /// Moves the start of the range: calendar1 holds the date and its Tag holds the time of
        /// day, and the two are joined as "date time" wherever the range is read, as in
        /// RefreshcrmTarhKar. The time string is appended exactly as passed.
        /// </summary>
        public void PutDateTime1(string date , string time)
        {
            calendar1.SetDate(date);
            calendar1.Tag = time;

        }
        /// <summary>
        /// Same pairing for the end of the range on calendar2; Load seeds this Tag with 23:59:59 so
        /// that a bare end date covers the whole day.
        /// </summary>
        public void PutDateTime2(string date, string time)
        {
            calendar2.SetDate(date);
            calendar2.Tag = time;

        }
     

        /// <summary>
        /// Gates the saved-size lookup in MizKar_Load; it starts false, and Load sets it true just
        /// before testing it.
        /// </summary>
        private bool doChangeColWidth = false;


        /// <summary>
        /// Reloads the pre-invoice list through GetInfo; when the form opens, MizKar_Shown starts
        /// that list through StartGetInfo instead.
        /// </summary>
        public void PishFactorList_Refresh()
        {
            pishFactorForooshList1.GetInfo();
        
        }
        private void MizKar_Load(object sender, EventArgs e)
        {
            // The title gets the fp name and user name appended with hyphens, so a title T becomes
            // T-fpName-userName.
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
            calendar1.HideCaptions();
            calendar2.HideCaptions();
            // A user without the crmuserscartable access sees a message and the form closes; the
            // return stops the calendar seeding and size restore that follow.
            if (Public.Class1.HasAccess("crmuserscartable")==false)
            {
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               
                this.Close();
                return;
            }
            // With these seeds the default range runs from 1300/01/01 00:00:00 to the current date
            // at 23:59:59.
            calendar1.SetDate("1300/01/01"); //خیلی قدیم روز
            calendar1.Tag = "00:00:00";


            calendar2.SetDate(Public.Class1.GetCurrentDate());
            calendar2.Tag = "23:59:59";


            doChangeColWidth = true;
           
            if (doChangeColWidth)
            {
                DataTable Dt = new DataTable();
                // Restores the window size saved for this user, this fp code and the source
                // 'crmmizkar'; only the first matching row is read.
                Dt = Public.DBManagement.MainAction.PublicSelect("select * from formSize where userPK = " + Public.PublicVars.userPK +
                   " and fpCode = " + Public.PublicVars.fpCode + " and source = 'crmmizkar'");

                if (Dt.Rows.Count > 0)
                {
                    // The stored width and height must fit in Int16. CenterToScreen runs after the
                    // resize, so the form is centred at its new size.
                    this.Width = Convert.ToInt16(Dt.Rows[0]["WIDTH"]);
                    this.Height = Convert.ToInt16(Dt.Rows[0]["height"]);
                    this.CenterToScreen();
                }
            }
        }

        /// <summary>
        /// Reloads the open-request list with the trimmed text of searchBoxShenavarTxt; the false
        /// flag matches what MizKar_Shown passes to crmRequestsList1, while crmRequestsList2 gets
        /// true there.
        /// </summary>
        public void RefreshcrmRequestsList1()
        {
            crmRequestsList1.GetInfo(searchBoxShenavarTxt.Text.Trim(), false, "");
        }

        /// <summary>
        /// Reloads the lead card with the current date and time, and the lead list with the
        /// calendar range; with the Load defaults that range is 1300/01/01 00:00:00 to today
        /// 23:59:59.
        /// </summary>
        public void RefreshcrmTarhKar()
        {
            leadCard21.GetInfoLoad(Public.PublicVars.userPK, Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime());
            leadList1.GetInfoLoad(Public.PublicVars.userPK, calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString());
        }

        /// <summary>
        /// Runs after Load has seeded the calendars and loads every child control. The first two
        /// queries build the list of user PKs that count as managers: every userPK in CRMManagers
        /// for this fp code, plus sarparastPK from the first SettingCRM row.
        /// </summary>
        private void MizKar_Shown(object sender, EventArgs e)
        {

            List<Int64> managerPKList = new List<long>();
            DataTable Dt = new DataTable();
            Public.DBManagement.MainAction MA = new Public.DBManagement.MainAction();
            Dt = MA.PublicSelectThread("select * from CRMManagers where fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
            if (Dt.Rows.Count > 0)
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    managerPKList.Add(Convert.ToInt64(Dt.Rows[i]["userPK"]));

                }
            }

            Dt = MA.PublicSelectThread("select * from SettingCRM where fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
            if (Dt.Rows.Count > 0)
            {

                managerPKList.Add(Convert.ToInt64(Dt.Rows[0]["sarparastPK"]));

            }
            // A user found in the list gets the two manager tabs made visible; break stops at the
            // first match, so a PK listed twice does no extra work. A user not in the list leaves
            // the tabs as the designer set them.
            for (int i = 0; i < managerPKList.Count; i++)
            {
                if (managerPKList[i] == Public.PublicVars.userPK)
                {
                    tabControl2.Tabs["tabItem1"].Visible = true;
                    tabControl1.Tabs["shenavarManagementListTabItem"].Visible = true;
                    break;
                }
            }

            string fDate, eDate;

            // An empty calendar date falls back to a fixed wide bound, 1300/01/01 00:00:00 for the
            // start and 1450/01/01 23:59:59 for the end, so both range strings keep the same "date
            // time" shape.
            if (calendar1.GetDate() == string.Empty)
                fDate = "1300/01/01 00:00:00";
            else
                fDate = calendar1.GetDate() + " " + calendar1.Tag.ToString();


            if (calendar2.GetDate() == string.Empty)
                eDate = "1450/01/01 23:59:59";
            else
                eDate = calendar2.GetDate() + " " + calendar2.Tag.ToString();




            // All three type toggles start unchecked, so the Grid1_Refresh call below takes its
            // default query for this fp code's customers and shenasaee rows plus leads.
            leadBtn.Checked = false;
            shenasaeeBtn.Checked = false;
            customerBtn.Checked = false;
            label2.Text = Public.PublicVars.userName;
            leadCard21.GetInfoLoad(Public.PublicVars.userPK, Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime());
            leadList1.GetInfoLoad(Public.PublicVars.userPK, fDate, eDate);
            // Both calendar source names are passed before GetInfoLoad is called on the
            // appointment view.
            appointmentMain11.SetCalendarSource1("UsersCartableAppointmentDate1");
            appointmentMain11.SetCalendarSource2("UsersCartableAppointmentDate2");
            
            appointmentMain11.GetInfoLoad();

            // Each request list gets the same fDate/eDate range through StartGetInfo before its
            // GetInfo call; the two lists differ only in the boolean passed to GetInfo.
            crmRequestsList1.StartGetInfo(fDate, eDate);
            crmRequestsList1.GetInfo(searchBoxShenavarTxt.Text.Trim(), false, "");

            crmRequestsList2.StartGetInfo(fDate, eDate);
            crmRequestsList2.GetInfo(searchBoxShenavarTxt.Text.Trim(), true, "");


            leadManagement11.StartGetInfo(fDate, eDate);
            leadManagement11.GetInfo();

            // crmRequestManagement11 gets only StartGetInfo here, with no GetInfo call after it.
            crmRequestManagement11.StartGetInfo(fDate , eDate);

            carTable1.GetInfoLoad();


            // Loads the contact grid with whatever the search box holds when the form opens.
            Grid1_Refresh(CustomerSearchBox.Text.Trim());

            reqCard21.GetInfoLoad(Public.PublicVars.userPK, fDate, eDate);

            pishFactorQuick1.StartGetInfo();
            pishFactorForooshList1.StartGetInfo();

        }
        /// <summary>
        /// Rebuilds grid1 from a query built in three parts: a type filter from the toggles, a text
        /// search over name, phone, id, description and address columns, and a branch on searchType
        /// that queries either contacts alone or contacts joined with CustomersHistory. It writes
        /// the total and per-type counts to the toolbar. An exception is caught and its message
        /// shown, and every line after the failing one is skipped, including the one that hides the
        /// progress bar.
        /// </summary>
        private void Grid1_Refresh(string criteria)
        {
            try
            {
                DataTable Dt = new DataTable();
                Public.DBManagement.MainAction MA = new Public.DBManagement.MainAction();

                // Single quotes are doubled so the text stays inside the SQL string literals built
                // below; for example O'Neil becomes O''Neil.
                string sqlValue = (criteria ?? string.Empty).Replace("'", "''");

                // sqlCriteria starts as this open fragment, and each toggle compares against it to
                // decide whether its clause needs a leading or. With lead and customer checked it
                // ends as " and ( (type = 'lead' and fpCode = 0) or (type = 'customer' and fpCode
                // = N))", where N is the current fp code.
                string sqlCriteria = " and (";

                if (leadBtn.Checked)
                {
                    if (sqlCriteria == " and (")
                        sqlCriteria += " (type = 'lead' and fpCode = 0)";
                    else
                        sqlCriteria += " or (type = 'lead' and fpCode = 0)";
                }

                if (shenasaeeBtn.Checked)
                {
                    if (sqlCriteria == " and (")
                        sqlCriteria += " (type = 'shenasaee' and relatedCRMContact = 0 and fpCode  = " + Public.PublicVars.fpCode + ") ";
                    else
                        sqlCriteria += " or (type = 'shenasaee' and relatedCRMContact = 0 and fpCode  = " + Public.PublicVars.fpCode + ")";
                }

                if (customerBtn.Checked)
                {
                    if (sqlCriteria == " and (")
                        sqlCriteria += " (type = 'customer' and fpCode  = " + Public.PublicVars.fpCode + ")";
                    else
                        sqlCriteria += " or (type = 'customer' and fpCode  = " + Public.PublicVars.fpCode + ")";
                }

                // If no toggle added a clause, the fragment is dropped entirely, and the empty
                // string later selects the default query.
                if (sqlCriteria == " and (")
                    sqlCriteria = "";
                else
                    sqlCriteria += ")";

                string searchCriteria = string.Empty;

                // The test uses criteria rather than sqlValue; callers pass trimmed box text, so
                // an empty or all-space box means no text search.
                if (criteria == string.Empty)
                    searchCriteria = string.Empty;
                else
                {

                    // Numeric text also matches the code column exactly, so 125 finds code 125 as
                    // well as any phone or id containing 125. Text that is not a number skips the
                    // code test, so no text value ends up in the = comparison.
                    if (Public.Class1.IsNumber(criteria))
                    {
                        searchCriteria = " and (haname like('%" + sqlValue + "%') or hafamily like('%" + sqlValue + "%') or honame like('%" + sqlValue + "%') or haMobile like('%" + sqlValue + "%') or haHomeTel like('%" + sqlValue + "%') or haWorkTel like('%" + sqlValue + "%') or HOMainOfficeeTel like('%" + sqlValue + "%') or shenasehMelli like('%" + sqlValue + "%') or HANationalCode like('%" + sqlValue + "%') or HOEqtesadiCode like('%" + sqlValue + "%') or description like ('%" + sqlValue + "%') or HAHomeAddress like('%" + sqlValue + "%') or HAWorkAddress like('%" + sqlValue + "%') or HOMainOfficeAddress like('%" + sqlValue + "%')" +

                                             " or code = " + sqlValue;

                    }
                    else
                    {
                        searchCriteria = " and (haname like('%" + sqlValue + "%') or hafamily like('%" + sqlValue + "%') or honame like('%" + sqlValue + "%') or haMobile like('%" + sqlValue + "%') or haHomeTel like('%" + sqlValue + "%') or haWorkTel like('%" + sqlValue + "%') or HOMainOfficeeTel like('%" + sqlValue + "%') or shenasehMelli like('%" + sqlValue + "%') or HANationalCode like('%" + sqlValue + "%') or HOEqtesadiCode like('%" + sqlValue + "%') or description like ('%" + sqlValue + "%') or HAHomeAddress like('%" + sqlValue + "%') or HAWorkAddress like('%" + sqlValue + "%') or HOMainOfficeAddress like('%" + sqlValue + "%')";
                    }

                    // Closes the parenthesis opened at the start of either search fragment.
                    searchCriteria += ")";
                }

                int leadCnt = 0, shenasaeeCnt = 0, customerCnt = 0;
                progressBar1.Visible = true;
                // The grid is cleared before the query runs, so a failed query or an unmatched
                // searchType leaves it empty.
                grid1.Rows.Clear();

                if (sqlCriteria == string.Empty)
                {
                    // With no toggle checked, the type rules are built into the query: customers,
                    // and shenasaee rows with relatedCRMContact 0, for this fp code, or leads
                    // whose code is 0. If searchType is neither contacts nor history, Dt stays the
                    // empty table created above.
                    if (searchType == "contacts")
                    {
                        Dt = MA.PublicSelectThread("select * from contacts where (((type = 'customer' or (type = 'shenasaee' and relatedCRMContact = 0)) and pk <> 0 and fpCode = " + Public.PublicVars.fpCode +
                            ") or (type = 'lead' and code = 0))  " + searchCriteria + "  order by haFamily,haName,HoName", Public.PublicVars.publicConString);

                    }
                    else if (searchType == "history")
                    {
                        // The history query filters on CustomersHistory.body and does not use
                        // searchCriteria. Because the body test sits in WHERE, a contact with no
                        // history row drops out, and a contact with several matching entries
                        // appears once for each entry.
                        Dt = MA.PublicSelectThread("select * from contacts left join CustomersHistory on CustomersHistory.customerPK = contacts.pk where (((type = 'customer' or (type = 'shenasaee' and relatedCRMContact = 0)) and contacts.pk <> 0 and contacts.fpCode = " + Public.PublicVars.fpCode +
                            ") or (type = 'lead' and code = 0))  and CustomersHistory.body like('%" + sqlValue + "%') order by haFamily,haName,HoName", Public.PublicVars.publicConString);

                    }
                }
                else
                {
                    if (searchType == "contacts")
                    {
                        // When any toggle is checked, sqlCriteria replaces the built-in type rules
                        // and is added with and after pk <> 0.
                        Dt = MA.PublicSelectThread("select * from contacts where pk <> 0" + sqlCriteria + searchCriteria + " order by haFamily,haName,HoName", Public.PublicVars.publicConString);
                    }
                    else if (searchType == "history")
                    {
                        Dt = MA.PublicSelectThread("select * from contacts left join CustomersHistory on CustomersHistory.customerPK = contacts.pk where contacts.pk <> 0" + sqlCriteria +
                            " and CustomersHistory.body like('%" + sqlValue + "%') order by haFamily,haName,HoName", Public.PublicVars.publicConString);
                    }

                }

                // All rows are added in one call and then filled by index, so grid row i mirrors
                // Dt row i; the progress bar runs from 0 to count - 1.
                if (Dt.Rows.Count > 0)
                {
                    toolStripButton6.Text = Dt.Rows.Count.ToString();
                    progressBar1.Maximum = Dt.Rows.Count;
                    grid1.Rows.Add(Dt.Rows.Count);
                    for (int i = 0; i < Dt.Rows.Count; i++)
                    {

                        progressBar1.Value = i;
                        // Each type maps to a display label and a counter. A type other than lead,
                        // shenasaee and customer gets no label and no count, but its raw value is
                        // still stored in the cell Tag, which Grid1_Select branches on.
                        if (Dt.Rows[i]["type"].ToString() == "lead")
                        {
                            leadCnt++;
                            grid1["type1", i].Value = "سرنخ";

                        }


                        if (Dt.Rows[i]["type"].ToString() == "shenasaee")
                        {
                            shenasaeeCnt++;
                            grid1["type1", i].Value = "مخاطب";

                        }
                        if (Dt.Rows[i]["type"].ToString() == "customer")
                        {
                            customerCnt++;
                            grid1["type1", i].Value = "مشتری";

                        }
                        grid1["type1", i].Tag = Dt.Rows[i]["type"].ToString();
                        grid1["pk1", i].Value = Dt.Rows[i]["pk"];
                        grid1["mobile1", i].Value = Dt.Rows[i]["hamobile"];
                        // code is stored as Int64; a DBNull code makes Convert throw, which ends
                        // the fill in the catch block.
                        grid1["code1", i].Value = Convert.ToInt64(Dt.Rows[i]["code"]);
                        // Name, phone and address cells join three columns with spaces and trim
                        // only the ends, so family X, an empty name and organisation Y give "X  Y"
                        // with a double space.
                        grid1["name1", i].Value = (Dt.Rows[i]["haFamily"].ToString() + " " + Dt.Rows[i]["haName"].ToString() + " " + Dt.Rows[i]["hoName"].ToString()).Trim();
                        grid1["tel1", i].Value = (Dt.Rows[i]["haHomeTel"].ToString() + " " + Dt.Rows[i]["haWorkTel"].ToString() + " " + Dt.Rows[i]["HOMainOfficeeTel"].ToString()).Trim();
                        grid1["shenaseMelli1", i].Value = Dt.Rows[i]["shenasehMelli"];
                        grid1["melliCode1", i].Value = Dt.Rows[i]["HANationalCode"];
                        grid1["eqtesadiCode1", i].Value = Dt.Rows[i]["HOEqtesadiCode"];
                        grid1["description", i].Value = Dt.Rows[i]["description"];
                        grid1["address1", i].Value = (Dt.Rows[i]["HAHomeAddress"].ToString() + " " + Dt.Rows[i]["HAWorkAddress"].ToString() + " " + Dt.Rows[i]["HOMainOfficeAddress"].ToString()).Trim();


                    }

                }
                progressBar1.Visible = false;

                // The per-type counts are written even when nothing matched, which resets them to
                // 0; toolStripButton6 is set only when rows exist, so on an empty result it keeps
                // its previous total.
                toolStripButton9.Text = leadCnt.ToString();
                toolStripButton11.Text = shenasaeeCnt.ToString();
                toolStripButton13.Text = customerCnt.ToString();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
        }

        /// <summary>
        /// Starts the history view for the current row's PK and fills its used1 cell with the names
        /// of the CRMTarhKar and CRMShenavarRequest records linked to it through
        /// CRMTarhKarContacts, CRMTasks or CRMTasksShenavar. grid1.CurrentCell must not be null.
        /// </summary>
        private void Grid1_SingleSelect()
        {
            customerHistory1.StartGetInfo(Convert.ToString(grid1["pk1", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value));

            List<string> tarhKarNames = new List<string>();
            DataTable Dt = new DataTable();
            Dt = Public.DBManagement.MainAction.PublicSelect("select CRMTarhKar.name as tarhkarName,* from CRMTarhKarContacts inner join CRMTarhKar on CRMTarhKarContacts.tarhkarPK = CRMTarhKar.pk where CRMTarhKarContacts.contactPK = " + grid1["pk1", grid1.CurrentCell.RowIndex].Value);
            if (Dt.Rows.Count > 0)
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                    tarhKarNames.Add(Dt.Rows[i]["tarhkarName"].ToString());
            }

            Dt = Public.DBManagement.MainAction.PublicSelect("select CRMTarhKar.name as tarhkarName,* from CRMTasks inner join CRMTarhKar on CRMTarhKar.pk = CRMTasks.tarhKarPK where CRMTasks.contactPK = " + grid1["pk1", grid1.CurrentCell.RowIndex].Value);
            if (Dt.Rows.Count > 0)
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                    tarhKarNames.Add(Dt.Rows[i]["tarhkarName"].ToString());
            }

            Dt = Public.DBManagement.MainAction.PublicSelect("select CRMShenavarRequest.name as tarhkarName,* from CRMTasksShenavar inner join CRMShenavarRequest on CRMShenavarRequest.pk = CRMTasksShenavar.requestPK where CRMTasksShenavar.contactPK = " + grid1["pk1", grid1.CurrentCell.RowIndex].Value);
            if (Dt.Rows.Count > 0)
            {
                for (int i = 0; i < Dt.Rows.Count; i++)
                    tarhKarNames.Add(Dt.Rows[i]["tarhkarName"].ToString());
            }


            // Names repeated across the three queries collapse to one, and each name is followed
            // by |. Two names A and B give a string like A|B|, and a contact with no links gets an
            // empty string.
            IEnumerable<string> Distinct_Values = tarhKarNames.Distinct();
            string usedBy = string.Empty;

            if (Distinct_Values.Count() > 0)
            {
                foreach (string val in Distinct_Values)
                    usedBy = usedBy + val + "|";
            }

            grid1["used1", grid1.CurrentCell.RowIndex].Value = usedBy;


        }
        /// <summary>
        /// Opens the edit dialog that matches the current row's type Tag. The PK is passed through
        /// a static field on the dialog class before the modal ShowDialog, and the grid is rebuilt
        /// once the dialog closes. A Tag other than the three types opens nothing.
        /// </summary>
        private void Grid1_Select()
        {

            if (grid1["type1", grid1.CurrentCell.RowIndex].Tag.ToString() == "lead")
            {
                CRM.Lead.LeadDefine leadDefine = new CRM.Lead.LeadDefine();
                CRM.Lead.LeadDefine.leadPK = Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value);
                leadDefine.ShowDialog();
                Grid1_Refresh(CustomerSearchBox.Text.Trim());
            }
            else if (grid1["type1", grid1.CurrentCell.RowIndex].Tag.ToString() == "customer")
            {
                Dossiers.Contacts.ContactsSimple1 contactsSimple = new Dossiers.Contacts.ContactsSimple1("customer");
                Dossiers.Contacts.ContactsSimple1.contactPK = Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value);
                contactsSimple.ShowDialog();
                Grid1_Refresh(CustomerSearchBox.Text.Trim());
            }
            else if (grid1["type1", grid1.CurrentCell.RowIndex].Tag.ToString() == "shenasaee")
            {
                Dossiers.Contacts.ContactsSimple1 contactsSimple = new Dossiers.Contacts.ContactsSimple1("shenasaee");
                Dossiers.Contacts.ContactsSimple1.shenasaeePK = Convert.ToInt64(grid1["pk1", grid1.CurrentCell.RowIndex].Value);
                contactsSimple.ShowDialog();
                Grid1_Refresh(CustomerSearchBox.Text.Trim());
            }
        }
        /// <summary>
        /// The search box turns yellow while it has focus and goes back to white on leave.
        /// </summary>
        private void CustomerSearchBox_Enter(object sender, EventArgs e)
        {
            CustomerSearchBox.BackColor = Color.Yellow;
        }

        private void CustomerSearchBox_Leave(object sender, EventArgs e)
        {
            CustomerSearchBox.BackColor = Color.White;
        }

        /// <summary>
        /// Each toggle flips its own Checked state and reloads the grid at once, so the type filter
        /// follows the new check state.
        /// </summary>
        private void leadBtn_Click(object sender, EventArgs e)
        {
            if (leadBtn.Checked)
                leadBtn.Checked = false;
            else
                leadBtn.Checked = true;
            Grid1_Refresh(CustomerSearchBox.Text.Trim());
        }

        private void shenasaeeBtn_Click(object sender, EventArgs e)
        {

            if (shenasaeeBtn.Checked)
                shenasaeeBtn.Checked = false;
            else
                shenasaeeBtn.Checked = true;
            Grid1_Refresh(CustomerSearchBox.Text.Trim());
        }

        private void customerBtn_Click(object sender, EventArgs e)
        {

            if (customerBtn.Checked)
                customerBtn.Checked = false;
            else
                customerBtn.Checked = true;
            Grid1_Refresh(CustomerSearchBox.Text.Trim());
        }

        private void CustomerSearchBox_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Every text change re-runs the whole query, one database round trip per keystroke.
        /// </summary>
        private void CustomerSearchBox_TextChanged(object sender, EventArgs e)
        {
            Grid1_Refresh(CustomerSearchBox.Text.Trim());
        }

        /// <summary>
        /// A double-click with no current cell does nothing, because Grid1_Select reads
        /// CurrentCell.RowIndex.
        /// </summary>
        private void grid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (grid1.CurrentCell == null)
                return;
            Grid1_Select();
        }

        /// <summary>
        /// Chooses the query Grid1_Refresh runs: contacts searches the contact columns, and history
        /// searches CustomersHistory bodies. Any other value leaves the grid empty.
        /// </summary>
        string searchType = "contacts";

        /// <summary>
        /// Container the designer uses for the form's components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel4;
        private DevComponents.DotNetBar.SuperTabItem superTabItem4;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel3;
        private DevComponents.DotNetBar.SuperTabItem superTabItem3;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        /// <summary>
        /// leadList1 and leadCard21 are loaded by MizKar_Shown and again by RefreshcrmTarhKar.
        /// </summary>
        private WindowsFormsControlLibrary1.CRM1.Lead.LeadList leadList1;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private WindowsFormsControlLibrary1.CRM1.Lead.LeadCard2 leadCard21;
        private DevComponents.DotNetBar.TabItem tabItem6;
        private WindowsFormsControlLibrary1.CRM1.Appointment.AppointmentMain1 appointmentMain11;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.PanelEx panelEx5;
        /// <summary>
        /// Holds the contact rows from Grid1_Refresh in the query's order: haFamily, then haName,
        /// then HoName.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        private DevComponents.DotNetBar.PanelEx panelEx6;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Source of the contact search text; each change triggers Grid1_Refresh.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox CustomerSearchBox;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Visible only while Grid1_Refresh fills rows.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton3;
        private DevComponents.DotNetBar.PanelEx panelEx7;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton2;
        /// <summary>
        /// These three toggles narrow grid1 to lead, shenasaee or customer rows; MizKar_Shown
        /// clears all three when the form opens.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem leadBtn;
        private System.Windows.Forms.ToolStripMenuItem shenasaeeBtn;
        private System.Windows.Forms.ToolStripMenuItem customerBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripButton4;
        /// <summary>
        /// toolStripButton6 shows the total row count; toolStripButton9, 11 and 13 show the lead,
        /// shenasaee and customer counts.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private WindowsFormsControlLibrary1.CarTable carTable1;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripLabel toolStripButton5;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel5;
        private DevComponents.DotNetBar.PanelEx panelEx8;
        private DevComponents.DotNetBar.PanelEx panelEx11;
        private DevComponents.DotNetBar.PanelEx panelEx9;
        private DevComponents.DotNetBar.SuperTabItem superTabItem5;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Search text passed to crmRequestsList1 and crmRequestsList2 through GetInfo.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox searchBoxShenavarTxt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestsList crmRequestsList1;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem تغییرکدToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ارسالبهToolStripMenuItem;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        /// <summary>
        /// tabItem1 on tabControl2 and shenavarManagementListTabItem on tabControl1 are the tabs
        /// MizKar_Shown makes visible for users in the manager list.
        /// </summary>
        private DevComponents.DotNetBar.TabItem tabItem1;
        private WindowsFormsControlLibrary1.CRM1.Lead.LeadManagement1 leadManagement11;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem shenavarListTabItem;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem shenavarManagementListTabItem;
        private WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestManagement1 crmRequestManagement11;
        private DevComponents.DotNetBar.PanelEx panelEx12;
        private DevComponents.DotNetBar.PanelEx panelEx10;
        private WindowsFormsControlLibrary1.CustomerHistory customerHistory1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem deleteContactBtn;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// calendar1 and calendar2 bound the date range, and each one's Tag carries its time of
        /// day.
        /// </summary>
        private WindowsFormsControlLibrary1.Calendar calendar2;
        private System.Windows.Forms.Label label3;
        private WindowsFormsControlLibrary1.Calendar calendar1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem buttonItem9;
        private DevComponents.DotNetBar.ButtonItem buttonItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem7;
        private DevComponents.DotNetBar.ButtonItem buttonItem6;
        private DevComponents.DotNetBar.ButtonItem buttonItem11;
        private DevComponents.DotNetBar.ButtonItem buttonItem10;
        private DevComponents.DotNetBar.ButtonItem buttonItem13;
        private DevComponents.DotNetBar.ButtonItem buttonItem12;
        private DevComponents.DotNetBar.ButtonItem buttonItem14;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private DevComponents.DotNetBar.ButtonX buttonX5;
        private DevComponents.DotNetBar.ButtonItem buttonItem15;
        private DevComponents.DotNetBar.ButtonItem buttonItem16;
        private DevComponents.DotNetBar.ButtonItem buttonItem17;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem shenavarCardTabItem;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel7;
        private WindowsFormsControlLibrary1.CRM1.Requests.CRMRequestsList crmRequestsList2;
        private DevComponents.DotNetBar.TabItem shenavarEtmamShodehTabItem;
        private DevComponents.DotNetBar.PanelEx panelEx14;
        private DevComponents.DotNetBar.PanelEx panelEx13;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private WindowsFormsControlLibrary1.CRM1.Requests.Card.ReqCard2 reqCard21;
        private System.Windows.Forms.ToolStripMenuItem CRMRequestAsnadBtn;
        private System.Windows.Forms.ToolStripMenuItem soorathesabBtn;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel6;
        private DevComponents.DotNetBar.SuperTabItem superTabItem6;
        /// <summary>
        /// Started by MizKar_Shown and reloaded through PishFactorList_Refresh.
        /// </summary>
        private WindowsFormsControlLibrary1.KF.PishFactorForooshList pishFactorForooshList1;
        private DevComponents.DotNetBar.TabControl tabControl3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel8;
        private WindowsFormsControlLibrary1.KF.PishFactorQuick pishFactorQuick1;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel9;
        private DevComponents.DotNetBar.TabItem tabItem3;
        /// <summary>
        /// Grid1_Refresh and the select methods index grid1 by the strings type1, pk1, code1, name1
        /// and so on, so these column names must match those strings.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn tik1;
        private System.Windows.Forms.DataGridViewTextBoxColumn type1;
        private System.Windows.Forms.DataGridViewTextBoxColumn code1;
        private System.Windows.Forms.DataGridViewTextBoxColumn name1;
        private System.Windows.Forms.DataGridViewTextBoxColumn tel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn mobile1;
        private System.Windows.Forms.DataGridViewTextBoxColumn melliCode1;
        private System.Windows.Forms.DataGridViewTextBoxColumn eqtesadiCode1;
        private System.Windows.Forms.DataGridViewTextBoxColumn shenaseMelli1;
        private System.Windows.Forms.DataGridViewTextBoxColumn address1;
        private System.Windows.Forms.DataGridViewTextBoxColumn used1;
        private System.Windows.Forms.DataGridViewTextBoxColumn description;
        private System.Windows.Forms.DataGridViewTextBoxColumn pk1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem دراشخاصToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem درمحتویToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripLabel1;
        private System.Windows.Forms.ToolStripMenuItem دراشخاصToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem درتاریخچهToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem درارجاعاتToolStripMenuItem;
    }
}
