/*
 * Lets a user change the date and time of one stored document, picked by a key and a type string,
 * and then rebuilds the postings that depend on that document. On Load the form checks a lock and
 * chooses the table from the type string. It then shows the stored number, date and time, fills
 * the entry fields, and keeps the row's shenavar text parsed into shenavarTbl. The save button, or
 * F2, checks the hour, minute, second and date fields and asks for confirmation. It then writes
 * the new value back to the same table, rebuilds the postings for that type and adds a user
 * history record. Load must run before a save, because every rebuild call is handed the
 * shenavarTbl that Load filled. The time fields pad and range-check themselves on Leave, and
 * Return moves focus from the date to the hour, minute, second and then the button.
 */
namespace Kharidforoosh
{
    #region

    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using global::Public;
    using global::Public.DBManagement;
    using DBManagement = global::Public.DBManagement;

    #endregion

    /// <summary>
    ///     The change factor date time.
    /// </summary>
    public class ChangeFactorDateTime : Form
    {
        #region Fields

        /// <summary>
        ///     The factor pk.
        /// </summary>
        private readonly long factorPK;

        /// <summary>
        ///     The factor type.
        /// </summary>
        private readonly string factorType;

        /// <summary>
        ///     The shenavar tbl.
        /// </summary>
        private DataTable shenavarTbl = new DataTable();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ChangeFactorDateTime" /> class.
        /// </summary>
        /// <param name="factorPK">
        ///     The factor pk.
        /// </param>
        /// <param name="factorType">
        ///     The factor type.
        /// </param>
        public ChangeFactorDateTime(long factorPK, string factorType)
        {
            // The key and type are only stored here. Load and the save handler read them later,
            // when the form is shown, so assigning them before InitializeComponent is enough.
            this.factorPK = factorPK;
            this.factorType = factorType;
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The change factor date time_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ChangeFactorDateTime_Load(object sender, EventArgs e)
        {
            try
            {
                var cs = new Class1();
                // A locked document stops Load before anything is read or shown. The form still
                // opens, but with the save button disabled.
                if (cs.GetSanadLock("factor", this.factorPK))
                {
                    // The button is disabled before the message box, so the form is already
                    // read-only while the user reads the warning. The return that follows leaves
                    // every label empty.
                    this.buttonX1.Enabled = false;
                    MessageBox.Show(
                        "این سند قفل است و قابل تغییر نیست",
                        "توجه",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.RightAlign);
                    return;
                }

                // The title gets the fpName and userName values from PublicVars appended with
                // dashes. The same fpCode value scopes every query and update in this form.
                this.Text = this.Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;
                // Every branch below replaces this table with a query result. If the query finds
                // no row, Rows.Count is 0, the labels stay empty, and the check further down
                // closes the form.
                var dtble = new DataTable();
                // The type string picks the table and the key column. hesabtohesab and hesabdari
                // both read SHHeader. vosoolechequecustomer aliases pk as sanadNo, where the
                // others alias code. anbartoanbar matches on its sanadno column instead of pk. The
                // three tolid variants share TolidDastoorHeader, and any other string is treated
                // as a row in factorHeader.
                if (this.factorType == "hesabtohesab")
                {
                    // Aliasing code as sanadNo lets the label step below read one column name,
                    // sanadNo, for all the types that use it.
                    dtble =
                        MainAction.PublicSelect(
                            "select code as sanadNo,* from SHHeader where fpCode = " + PublicVars.fpCode + " and pk = "
                            + this.factorPK);
                }
                else if (this.factorType == "vosoolechequecustomer")
                {
                    // Here the primary key itself is shown as the document number, because pk is
                    // the column aliased as sanadNo.
                    dtble =
                        MainAction.PublicSelect(
                            "select pk as sanadNo,* from VosooleChequeCustomer where fpCode = " + PublicVars.fpCode
                            + " and pk = " + this.factorPK);
                }
                else if (this.factorType == "hesabdari")
                {
                    dtble =
                        MainAction.PublicSelect(
                            "select code as sanadNo,* from SHHeader where fpCode = " + PublicVars.fpCode + " and pk = "
                            + this.factorPK);
                }
                else if (this.factorType == "variznaqdi")
                {
                    dtble =
                        MainAction.PublicSelect(
                            "select code as sanadNo,* from VarizNaqdi where fpCode = " + PublicVars.fpCode + " and pk = "
                            + this.factorPK);
                }
                else if (this.factorType == "daramad")
                {
                    dtble =
                        MainAction.PublicSelect(
                            "select code as sanadNo,* from daramad where fpCode = " + PublicVars.fpCode + " and pk = "
                            + this.factorPK);
                }
                else if (this.factorType == "hazineh")
                {
                    dtble =
                        MainAction.PublicSelect(
                            "select code as sanadNo,* from hazineh where fpCode = " + PublicVars.fpCode + " and pk = "
                            + this.factorPK);
                }
                else if (this.factorType == "daryaft")
                {
                    dtble =
                        MainAction.PublicSelect(
                            "select code as sanadNo,* from daryaft where fpCode = " + PublicVars.fpCode + " and pk = "
                            + this.factorPK);
                }
                else if (this.factorType == "pardakht")
                {
                    dtble =
                        MainAction.PublicSelect(
                            "select code as sanadNo,* from pardakht where fpCode = " + PublicVars.fpCode + " and pk = "
                            + this.factorPK);
                }
                else if (this.factorType == "anbartoanbar")
                {
                    // For this type factorPK carries the sanadno value rather than a pk, and the
                    // update in the save handler uses the same sanadNo filter.
                    dtble =
                        MainAction.PublicSelect(
                            "select * from anbartoanbar where anbartoanbar.fpCode = " + PublicVars.fpCode
                            + " and sanadno = " + this.factorPK);
                }
                else if (this.factorType == "tolidin" || this.factorType == "tolidout" || this.factorType == "tolid")
                {
                    // tolidin, tolidout and tolid all read the same header table by pk. The save
                    // handler treats them the same way too.
                    dtble =
                        MainAction.PublicSelect(
                            "select * from TolidDastoorHeader where TolidDastoorHeader.fpCode = " + PublicVars.fpCode
                            + " and pk = " + this.factorPK);
                }
                else
                {
                    // The fallback also filters on factorType. A key that belongs to a different
                    // factor type therefore returns no row, and the form closes with the
                    // cannot-change message.
                    dtble =
                        MainAction.PublicSelect(
                            "select * from factorHeader where factorHeader.fpCode = " + PublicVars.fpCode
                            + " and factorType ='" + this.factorType + "' and pk = " + this.factorPK);
                }

                // With no matching row, nothing below runs, and label1 keeps its empty designer
                // text.
                if (dtble.Rows.Count > 0)
                {
                    // These types show the aliased sanadNo as their number and have no customer
                    // name. zayeat is listed here even though its row is read by the factorHeader
                    // fallback query.
                    if (this.factorType == "anbartoanbar" || this.factorType == "variznaqdi" || this.factorType == "hazineh"
                        || this.factorType == "daramad" || this.factorType == "vosoolechequecustomer"
                        || this.factorType == "hesabtohesab" || this.factorType == "hesabdari" || this.factorType == "zayeat")
                    {
                        this.label1.Text = dtble.Rows[0]["sanadNo"].ToString();
                    }
                    else if (this.factorType == "tolidin" || this.factorType == "tolidout" || this.factorType == "tolid")
                    {
                        // Production headers show their code column. label2 stays empty because no
                        // customer is looked up for them.
                        this.label1.Text = dtble.Rows[0]["code"].ToString();
                    }
                    else
                    {
                        // Factor rows show their code and the customer name found from customerPK.
                        // A DBNull customerPK makes Convert.ToInt64 throw, which ends in the catch
                        // block below.
                        this.label1.Text = dtble.Rows[0]["code"].ToString();
                        this.label2.Text = Class1.GetCustomerName(Convert.ToInt64(dtble.Rows[0]["customerPK"]));
                    }

                    // The parsed shenavar table is kept in a field, because every rebuild call in
                    // the save handler receives this same table.
                    this.shenavarTbl = Class1.MakeStringToShenavar(dtble.Rows[0]["shenavar"].ToString());

                    // label9 shows the stored date value unchanged, including any time part.
                    // label11 below shows the time on its own.
                    this.label9.Text = dtble.Rows[0]["date"].ToString();
                    // The calendar is given the first 10 characters as the date. A stored date
                    // shorter than 10 characters makes Substring throw, and the catch block shows
                    // its message.
                    this.calendar2.SetDate(dtble.Rows[0]["date"].ToString().Substring(0, 10));
                    // Some tables store the time inside the date value. For example, "YYYY/MM/DD
                    // 14:30:05" has length 19, which is more than 11, so the time is cut from it:
                    // chars 11–18 give "14:30:05", and chars 11, 14 and 17 give the hour "14",
                    // minute "30" and second "05".
                    if (dtble.Rows[0]["date"].ToString().Length > 11)
                    {
                        this.label11.Text = dtble.Rows[0]["date"].ToString().Substring(11, 8);
                        this.maskedTextBox1.Text = dtble.Rows[0]["date"].ToString().Substring(11, 2);
                        this.maskedTextBox2.Text = dtble.Rows[0]["date"].ToString().Substring(14, 2);
                        this.maskedTextBox3.Text = dtble.Rows[0]["date"].ToString().Substring(17, 2);
                    }
                    else
                    {
                        // A date of 11 characters or fewer means the time lives in its own column
                        // as "hh:mm:ss". Positions 0, 3 and 6 then give the hour, minute and
                        // second; for "09:05:00" that is "09", "05" and "00".
                        this.label11.Text = dtble.Rows[0]["time"].ToString();
                        this.maskedTextBox1.Text = dtble.Rows[0]["time"].ToString().Substring(0, 2);
                        this.maskedTextBox2.Text = dtble.Rows[0]["time"].ToString().Substring(3, 2);
                        this.maskedTextBox3.Text = dtble.Rows[0]["time"].ToString().Substring(6, 2);
                    }
                }

                // An empty number covers both a missing row and an early lock return. A stored
                // number of "0" is refused as well.
                if (this.label1.Text == string.Empty || this.label1.Text.Trim() == "0")
                {
                    MessageBox.Show(
                        "امکان تغییر تاریخ و ساعت این سند وجود ندارد",
                        "توجه",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.RightAlign);
                    // Closing from inside Load ends the dialog before the user can edit anything.
                    this.Close();
                }
            }
            catch (Exception exc)
            {
                // Any failure in Load only shows the exception text. The form stays open with
                // whatever fields were filled before the exception.
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// The button x 1_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in the order hour, minute, second, date. The first empty field
                // gets a message and the focus, and nothing is written. A Leave handler that
                // cleared an out-of-range value makes its field fail here.
                if (this.maskedTextBox1.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("لطفا ساعت را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.maskedTextBox1.Focus();
                    return;
                }

                if (this.maskedTextBox2.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(
                        "لطفا دقیقه را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.maskedTextBox2.Focus();
                    return;
                }

                if (this.maskedTextBox3.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("لطفا ثانیه را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.maskedTextBox3.Focus();
                    return;
                }

                // The calendar's GetDate returning an empty string is treated as "no date
                // entered".
                if (this.calendar2.GetDate() == string.Empty)
                {
                    MessageBox.Show("لطفا تاریخ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.calendar2.Focus();
                    return;
                }

                // Any answer other than Yes leaves the database untouched and keeps the form open.
                if (MessageBox.Show(
                    "آیا مطمئن هستید که می خواهید تاریخ یا ساعت این سند را تغییر دهید؟",
                    "توجه",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                // This instance is used only by the pardakht, daryaft and factorHeader branches.
                // The other branches call static SodooreAsnad methods.
                var sa = new SodooreAsnad();
                // Each branch does the same three things: update the row, rebuild the postings for
                // that document where the branch has a rebuild call, and log the change. The
                // tables and the time format they write differ from branch to branch.
                if (this.factorType == "hesabtohesab")
                {
                    // SHHeader gets the bare calendar date in date and "hh:mm:ss" in time. Load
                    // therefore reads these rows back through the separate time column. No
                    // postings are rebuilt for hesabtohesab or hesabdari.
                    MainAction.PublicIUD(
                        "update SHHeader set date ='" + this.calendar2.GetDate() + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    // UsersHistory is one object reached through DBManagement.MainDB and filled
                    // field by field. For that reason Reset comes first in every branch and Insert
                    // comes last.
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    // The log text uses the number shown in label1, which Load filled from the
                    // aliased sanadNo.
                    DBManagement.MainDB.UsersHistory.UsersHistory_description = "تغییر تاریخ و ساعت سند حساب به حساب شماره  "
                                                                                + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    // The source string tags each log row with the kind of document whose date was
                    // changed. Every branch sets its own value.
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "hesabtohesabDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "vosoolechequecustomer")
                {
                    MainAction.PublicIUD(
                        "update vosoolechequecustomer set date ='" + this.calendar2.GetDate() + "',time = '"
                        + this.maskedTextBox1.Text + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text
                        + "' where pk = " + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    // The same type code, 33, is passed to DeleteShenavar, to DeleteWithSomeType
                    // as a one-item list, and implicitly to the rebuild that follows. The two
                    // deletes always run before the rebuild.
                    var types = new ArrayList();
                    types.Add(33);
                    SodooreAsnad.DeleteShenavar(this.factorPK, 33, PublicVars.fpCode);
                    SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                    // The rebuild gets the key as a string and the shenavarTbl kept from Load, so
                    // the rebuilt postings use the shenavar values read when the form opened.
                    SodooreAsnad.VosooleChequeCustomer(this.factorPK.ToString(), this.shenavarTbl, PublicVars.fpCode);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند وصول چک مشتری شماره PK :  " + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "vosoolechequecustomerDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "hesabdari")
                {
                    MainAction.PublicIUD(
                        "update SHHeader set date ='" + this.calendar2.GetDate() + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description = "تغییر تاریخ و ساعت سند حسابداری شماره  "
                                                                                + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "hesabdariDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "variznaqdi")
                {
                    // variznaqdi follows the same pattern with type code 3. Its date column gets
                    // only the calendar date, and the time goes to the time column.
                    MainAction.PublicIUD(
                        "update variznaqdi set date ='" + this.calendar2.GetDate() + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    var types = new ArrayList();
                    types.Add(3);
                    SodooreAsnad.DeleteShenavar(this.factorPK, 3, PublicVars.fpCode);
                    SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                    SodooreAsnad.VarizNaqdi(this.factorPK, this.shenavarTbl, PublicVars.fpCode);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند جابجایی صندوق و بانک شماره  " + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "variznaqdiDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "daramad")
                {
                    // daramad follows the same delete-then-rebuild order with type code 48.
                    MainAction.PublicIUD(
                        "update daramad set date ='" + this.calendar2.GetDate() + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    var types = new ArrayList();
                    types.Add(48);
                    SodooreAsnad.DeleteShenavar(this.factorPK, 48, PublicVars.fpCode);
                    SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                    SodooreAsnad.Daramad(this.factorPK, this.shenavarTbl, PublicVars.fpCode);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند درآمد شماره  " + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "daramadDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "hazineh")
                {
                    // hazineh follows the same delete-then-rebuild order with type code 37.
                    MainAction.PublicIUD(
                        "update hazineh set date ='" + this.calendar2.GetDate() + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    var types = new ArrayList();
                    types.Add(37);
                    SodooreAsnad.DeleteShenavar(this.factorPK, 37, PublicVars.fpCode);
                    SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                    SodooreAsnad.Hazineh(this.factorPK, this.shenavarTbl, PublicVars.fpCode);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند هزینه شماره  " + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "hazinehDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "pardakht")
                {
                    // Here date gets the calendar date, a space and "hh:mm:ss", and time gets
                    // "hh:mm:ss" again. Such a date is longer than 11 characters, so Load later
                    // reads the time from the date value.
                    MainAction.PublicIUD(
                        "update pardakht set date ='" + this.calendar2.GetDate() + " " + this.maskedTextBox1.Text + ":"
                        + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    // The posting rebuild is a single instance call. No separate DeleteShenavar or
                    // DeleteWithSomeType calls come before it in this branch.
                    sa.SodooreAsnadPardakht(this.factorPK, this.shenavarTbl);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند پرداخت شماره  " + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "pardakhtDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "daryaft")
                {
                    // daryaft writes the date and time the same way as pardakht, and rebuilds
                    // through the matching instance method.
                    MainAction.PublicIUD(
                        "update daryaft set date ='" + this.calendar2.GetDate() + " " + this.maskedTextBox1.Text + ":"
                        + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    sa.SodooreAsnadDaryaft(this.factorPK, this.shenavarTbl);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند دریافت شماره  " + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "daryaftDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "anbartoanbar")
                {
                    // Rows are matched on sanadNo, the same column Load used. The date value
                    // carries the time, as in pardakht.
                    MainAction.PublicIUD(
                        "update anbartoanbar set date ='" + this.calendar2.GetDate() + " " + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where sanadNo = "
                        + this.factorPK + " and fpCode = " + PublicVars.fpCode);
                    // Type code 42 drives both delete calls, and then AnbarToAnbar rebuilds from
                    // the key passed as a string.
                    var types = new ArrayList();
                    types.Add(42);
                    SodooreAsnad.DeleteShenavar(this.factorPK, 42, PublicVars.fpCode);
                    SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                    SodooreAsnad.AnbarToAnbar(this.factorPK.ToString(), this.shenavarTbl, PublicVars.fpCode);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند انتقال بین انبار شماره  " + this.factorPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "anbarToAnbarDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else if (this.factorType == "tolidin" || this.factorType == "tolidout" || this.factorType == "tolid")
                {
                    // Only the date column is written, with the time appended after a space; no
                    // time column is updated. Load reads it back through the
                    // length-greater-than-11 path.
                    MainAction.PublicIUD(
                        "update TolidDastoorHeader set date ='" + this.calendar2.GetDate() + " " + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where pk = " + this.factorPK
                        + " and fpCode = " + PublicVars.fpCode);
                    // Production documents use type code 64 for both delete calls before Tolid
                    // rebuilds from the key string.
                    var types = new ArrayList();
                    types.Add(64);
                    SodooreAsnad.DeleteShenavar(this.factorPK, 64, PublicVars.fpCode);
                    SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                    SodooreAsnad.Tolid(this.factorPK.ToString(), this.shenavarTbl, PublicVars.fpCode);
                    DBManagement.MainDB.UsersHistory.Reset();
                    DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                    DBManagement.MainDB.UsersHistory.UsersHistory_description =
                        "تغییر تاریخ و ساعت سند ساخت محصول شماره  " + this.label1.Text.Trim();
                    DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                    DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                    DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                    DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                    DBManagement.MainDB.UsersHistory.UsersHistory_source = "tolidDateTimeChange";
                    DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                }
                else
                {
                    // Any type string not matched above updates factorHeader by PK and factorType.
                    // Date gets the date with the time appended, and time gets "hh:mm:ss".
                    MainAction.PublicIUD(
                        "update factorHeader set date ='" + this.calendar2.GetDate() + " " + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "',time = '" + this.maskedTextBox1.Text
                        + ":" + this.maskedTextBox2.Text + ":" + this.maskedTextBox3.Text + "' where PK = " + this.factorPK
                        + " and factorType = '" + this.factorType + "' and fpCode = " + PublicVars.fpCode);
                    // factorHeaderRec is called with "update" after the row is rewritten and
                    // before the factor type is read back.
                    TablesRec.factorHeaderRec(this.factorPK, "update", PublicVars.fpCode);

                    var factorHeaderTbl = new DataTable();
                    // The row is read again by pk and fpCode only. The rebuild below is therefore
                    // chosen from the factorType stored in the table, not from the string passed
                    // to the constructor.
                    factorHeaderTbl =
                        MainAction.PublicSelect(
                            "select factorType,code from factorHeader where pk = " + this.factorPK + " and fpCode = "
                            + PublicVars.fpCode);
                    // If the re-read finds no row, no postings are rebuilt and no history is
                    // logged, but the form still closes afterwards.
                    if (factorHeaderTbl.Rows.Count > 0)
                    {
                        // foroosh and carfix share one rebuild method. Each if here is separate,
                        // so a type that matches none of them gets no rebuild but is still logged.
                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "foroosh"
                            || factorHeaderTbl.Rows[0]["factorType"].ToString() == "carfix")
                        {
                            sa.SodooreAsnadForoosh(this.factorPK, this.shenavarTbl);
                        }

                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "bforoosh")
                        {
                            sa.SodooreAsnadBForoosh(this.factorPK, this.shenavarTbl);
                        }

                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "kharid")
                        {
                            sa.SodooreAsnadKharid(this.factorPK, this.shenavarTbl);
                        }

                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "bkharid")
                        {
                            sa.SodooreAsnadBKharid(this.factorPK, this.shenavarTbl);
                        }

                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "pamani")
                        {
                            sa.SodooreAsnadPAmani(this.factorPK, this.shenavarTbl);
                        }

                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "damani")
                        {
                            sa.SodooreAsnadDAmani(this.factorPK, this.shenavarTbl);
                        }

                        // zayeat uses type code 55 with the usual order: delete the shenavar
                        // entries, delete by type list, then rebuild with ZayeatHazineh.
                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "zayeat")
                        {
                            var types = new ArrayList();
                            types.Add(55);
                            SodooreAsnad.DeleteShenavar(this.factorPK, 55, PublicVars.fpCode);
                            SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                            SodooreAsnad.ZayeatHazineh(this.factorPK, this.shenavarTbl, PublicVars.fpCode);
                        }

                        // resid uses type code 65 for both deletes before ResidAnbar rebuilds.
                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "resid")
                        {
                            var types = new ArrayList();
                            types.Add(65);
                            SodooreAsnad.DeleteShenavar(this.factorPK, 65, PublicVars.fpCode);
                            SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                            SodooreAsnad.ResidAnbar(this.factorPK, this.shenavarTbl, PublicVars.fpCode);
                        }

                        // havaleh and havalehcarfix share type code 66 and the HavalehAnbar
                        // rebuild.
                        if (factorHeaderTbl.Rows[0]["factorType"].ToString() == "havaleh"
                            || factorHeaderTbl.Rows[0]["factorType"].ToString() == "havalehcarfix")
                        {
                            var types = new ArrayList();
                            types.Add(66);
                            SodooreAsnad.DeleteShenavar(this.factorPK, 66, PublicVars.fpCode);
                            SodooreAsnad.DeleteWithSomeType(this.factorPK, types, PublicVars.fpCode);
                            SodooreAsnad.HavalehAnbar(this.factorPK, this.shenavarTbl, PublicVars.fpCode);
                        }

                        DBManagement.MainDB.UsersHistory.Reset();
                        DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                        // The log names the factor type string passed to the form and the code
                        // read back from the table, not label1.
                        DBManagement.MainDB.UsersHistory.UsersHistory_description = "تغییر تاریخ و ساعت فاکتور " + this.factorType
                                                                                    + " به شماره  " + factorHeaderTbl.Rows[0]["code"];
                        DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                        DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                        DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                        DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                        DBManagement.MainDB.UsersHistory.UsersHistory_source = "factorDateTimeChange";
                        DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
                    }
                }

                // The form closes only after the chosen branch finished without an exception.
                this.Close();
            }
            catch (Exception exc)
            {
                // An exception shows its message and leaves the form open. Updates and rebuild
                // steps that already ran before it are not undone in this method.
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// The masked text box 3_ leave.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox3_Leave(object sender, EventArgs e)
        {
            // Leaving the field turns it back to white, undoing the yellow set on Enter. An empty
            // field becomes "00", and a single digit is left-padded, so "7" becomes "07".
            this.maskedTextBox3.BackColor = Color.White;
            if (this.maskedTextBox3.Text == string.Empty)
            {
                this.maskedTextBox3.Text = "00";
            }

            if (this.maskedTextBox3.Text.Trim().Length == 1)
            {
                this.maskedTextBox3.Text = "0" + this.maskedTextBox3.Text.Trim();
            }

            // A second above 59 clears the field. The save handler then rejects the empty field
            // and puts the focus back on it.
            if (Convert.ToInt64(this.maskedTextBox3.Text.Trim()) > 59
                || Convert.ToInt64(this.maskedTextBox3.Text.Trim()) < 0)
            {
                this.maskedTextBox3.Text = string.Empty;
            }
        }

        /// <summary>
        /// The masked text box 2_ leave.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox2_Leave(object sender, EventArgs e)
        {
            // The minute field follows the same rules as the second field. Empty becomes "00", one
            // digit is padded, and values above 59 are cleared.
            this.maskedTextBox2.BackColor = Color.White;
            if (this.maskedTextBox2.Text == string.Empty)
            {
                this.maskedTextBox2.Text = "00";
            }

            if (this.maskedTextBox2.Text.Trim().Length == 1)
            {
                this.maskedTextBox2.Text = "0" + this.maskedTextBox2.Text.Trim();
            }

            if (Convert.ToInt64(this.maskedTextBox2.Text.Trim()) > 59
                || Convert.ToInt64(this.maskedTextBox2.Text.Trim()) < 0)
            {
                this.maskedTextBox2.Text = string.Empty;
            }
        }

        /// <summary>
        /// The masked text box 1_ leave.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox1_Leave(object sender, EventArgs e)
        {
            // The hour field allows 0 to 23. For example, "24" is cleared and "5" becomes "05".
            this.maskedTextBox1.BackColor = Color.White;
            if (this.maskedTextBox1.Text == string.Empty)
            {
                this.maskedTextBox1.Text = "00";
            }

            if (this.maskedTextBox1.Text.Trim().Length == 1)
            {
                this.maskedTextBox1.Text = "0" + this.maskedTextBox1.Text.Trim();
            }

            if (Convert.ToInt64(this.maskedTextBox1.Text.Trim()) > 23
                || Convert.ToInt64(this.maskedTextBox1.Text.Trim()) < 0)
            {
                this.maskedTextBox1.Text = string.Empty;
            }
        }

        /// <summary>
        /// The masked text box 3_ enter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox3_Enter(object sender, EventArgs e)
        {
            // Yellow marks the field that has focus until its Leave handler resets it.
            this.maskedTextBox3.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The masked text box 2_ enter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox2_Enter(object sender, EventArgs e)
        {
            this.maskedTextBox2.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The masked text box 1_ enter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox1_Enter(object sender, EventArgs e)
        {
            this.maskedTextBox1.BackColor = Color.Yellow;
        }

        /// <summary>
        /// The masked text box 1_ key down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return moves focus along calendar, hour, minute, second and button. Each move also
            // fires the Leave handler of the field being left.
            if (e.KeyCode == Keys.Return)
            {
                this.maskedTextBox2.Focus();
            }
        }

        /// <summary>
        /// The masked text box 2_ key down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in the minute field moves focus on to the seconds field.
            if (e.KeyCode == Keys.Return)
            {
                this.maskedTextBox3.Focus();
            }
        }

        /// <summary>
        /// The masked text box 3_ key down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void maskedTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in the seconds field lands on the save button, so a further Return or F2 can
            // submit.
            if (e.KeyCode == Keys.Return)
            {
                this.buttonX1.Focus();
            }
        }

        /// <summary>
        /// The calendar 2_ key down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in the calendar starts the time entry at the hour field.
            if (e.KeyCode == Keys.Return)
            {
                this.maskedTextBox1.Focus();
            }
        }

        /// <summary>
        /// The change factor date time_ key down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ChangeFactorDateTime_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so this form-level handler sees every key before the focused
            // control does. Every key code is first handed to the main form's hot-key handler as
            // an int, and only then are F2 and Escape checked.
            global::MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));

            if (e.KeyCode == Keys.F2)
            {
                // F2 triggers the save button's Click handler, so it goes through the same checks
                // and confirmation.
                this.buttonX1.PerformClick();
            }

            if (e.KeyCode == Keys.Escape)
            {
                // Escape closes the dialog without saving, at any point.
                this.Close();
            }
        }

        #endregion

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here. The controls added to the
            // form are released by the base Form dispose.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeFactorDateTime));
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.maskedTextBox3 = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.maskedTextBox2 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.calendar2 = new WindowsFormsControlLibrary1.Calendar();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.groupPanel1.SuspendLayout();
            this.groupPanel2.SuspendLayout();
            this.SuspendLayout();

            // 
            // groupPanel1
            // 
            this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.label11);
            this.groupPanel1.Controls.Add(this.label12);
            this.groupPanel1.Controls.Add(this.label9);
            this.groupPanel1.Controls.Add(this.label10);
            this.groupPanel1.Controls.Add(this.label2);
            this.groupPanel1.Controls.Add(this.label3);
            this.groupPanel1.Controls.Add(this.label1);
            this.groupPanel1.Controls.Add(this.label5);
            this.groupPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            this.groupPanel1.Location = new System.Drawing.Point(0, 0);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(690, 101);

            // 
            // 
            // 
            this.groupPanel1.Style.BackColor = System.Drawing.Color.White;
            this.groupPanel1.Style.BackColor2 = System.Drawing.Color.FromArgb(222, 234, 255);
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.TabIndex = 0;

            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label11.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label11.Location = new System.Drawing.Point(204, 57);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(118, 29);
            this.label11.TabIndex = 29;
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label12.Location = new System.Drawing.Point(328, 57);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(60, 29);
            this.label12.TabIndex = 28;
            this.label12.Text = ": ساعت";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label9.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label9.Location = new System.Drawing.Point(446, 57);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(118, 29);
            this.label9.TabIndex = 27;
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label10.Location = new System.Drawing.Point(570, 57);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(50, 29);
            this.label10.TabIndex = 26;
            this.label10.Text = ": تاریخ";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new System.Drawing.Point(9, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(313, 29);
            this.label2.TabIndex = 25;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label3.Location = new System.Drawing.Point(328, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 29);
            this.label3.TabIndex = 24;
            this.label3.Text = ": نام مشتری";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new System.Drawing.Point(446, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 29);
            this.label1.TabIndex = 23;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new System.Drawing.Point(570, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 29);
            this.label5.TabIndex = 22;
            this.label5.Text = ": شماره سند";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // groupPanel2
            // 
            this.groupPanel2.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel2.Controls.Add(this.label7);
            this.groupPanel2.Controls.Add(this.maskedTextBox3);
            this.groupPanel2.Controls.Add(this.label6);
            this.groupPanel2.Controls.Add(this.maskedTextBox2);
            this.groupPanel2.Controls.Add(this.maskedTextBox1);
            this.groupPanel2.Controls.Add(this.calendar2);
            this.groupPanel2.Controls.Add(this.label4);
            this.groupPanel2.Controls.Add(this.label8);
            this.groupPanel2.DisabledBackColor = System.Drawing.Color.Empty;
            this.groupPanel2.Location = new System.Drawing.Point(0, 107);
            this.groupPanel2.Name = "groupPanel2";
            this.groupPanel2.Size = new System.Drawing.Size(690, 75);

            // 
            // 
            // 
            this.groupPanel2.Style.BackColor = System.Drawing.Color.White;
            this.groupPanel2.Style.BackColor2 = System.Drawing.Color.FromArgb(222, 234, 255);
            this.groupPanel2.Style.BackColorGradientAngle = 90;
            this.groupPanel2.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderBottomWidth = 1;
            this.groupPanel2.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel2.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderLeftWidth = 1;
            this.groupPanel2.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderRightWidth = 1;
            this.groupPanel2.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderTopWidth = 1;
            this.groupPanel2.Style.CornerDiameter = 4;
            this.groupPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel2.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel2.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel2.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel2.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel2.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel2.TabIndex = 1;

            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("B Titr", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label7.Location = new System.Drawing.Point(177, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(23, 37);
            this.label7.TabIndex = 29;
            this.label7.Text = ":";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // maskedTextBox3
            // 
            this.maskedTextBox3.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.maskedTextBox3.Location = new System.Drawing.Point(204, 12);
            this.maskedTextBox3.Mask = "00";
            this.maskedTextBox3.Name = "maskedTextBox3";
            this.maskedTextBox3.Size = new System.Drawing.Size(37, 36);
            this.maskedTextBox3.TabIndex = 28;
            this.maskedTextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.maskedTextBox3.Enter += new System.EventHandler(this.maskedTextBox3_Enter);
            this.maskedTextBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.maskedTextBox3_KeyDown);
            this.maskedTextBox3.Leave += new System.EventHandler(this.maskedTextBox3_Leave);

            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("B Titr", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label6.Location = new System.Drawing.Point(108, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 37);
            this.label6.TabIndex = 27;
            this.label6.Text = ":";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // maskedTextBox2
            // 
            this.maskedTextBox2.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.maskedTextBox2.Location = new System.Drawing.Point(135, 12);
            this.maskedTextBox2.Mask = "00";
            this.maskedTextBox2.Name = "maskedTextBox2";
            this.maskedTextBox2.Size = new System.Drawing.Size(37, 36);
            this.maskedTextBox2.TabIndex = 26;
            this.maskedTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.maskedTextBox2.Enter += new System.EventHandler(this.maskedTextBox2_Enter);
            this.maskedTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.maskedTextBox2_KeyDown);
            this.maskedTextBox2.Leave += new System.EventHandler(this.maskedTextBox2_Leave);

            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.maskedTextBox1.Location = new System.Drawing.Point(65, 12);
            this.maskedTextBox1.Mask = "00";
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.Size = new System.Drawing.Size(37, 36);
            this.maskedTextBox1.TabIndex = 25;
            this.maskedTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.maskedTextBox1.Enter += new System.EventHandler(this.maskedTextBox1_Enter);
            this.maskedTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.maskedTextBox1_KeyDown);
            this.maskedTextBox1.Leave += new System.EventHandler(this.maskedTextBox1_Leave);

            // 
            // calendar2
            // 
            this.calendar2.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.calendar2.BackColor = System.Drawing.Color.Transparent;
            this.calendar2.Location = new System.Drawing.Point(405, 3);
            this.calendar2.Name = "calendar2";
            this.calendar2.Size = new System.Drawing.Size(159, 47);
            this.calendar2.TabIndex = 24;
            this.calendar2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calendar2_KeyDown);

            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label4.Location = new System.Drawing.Point(247, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 29);
            this.label4.TabIndex = 23;
            this.label4.Text = "ساعت جدید";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label8.Location = new System.Drawing.Point(570, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 29);
            this.label8.TabIndex = 22;
            this.label8.Text = "تاریخ جدید";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.buttonX1.Image = ((System.Drawing.Image)(resources.GetObject("buttonX1.Image")));
            this.buttonX1.ImageFixedSize = new System.Drawing.Size(22, 22);
            this.buttonX1.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
            this.buttonX1.ImageTextSpacing = 10;
            this.buttonX1.Location = new System.Drawing.Point(239, 188);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(229, 34);
            this.buttonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.buttonX1.TabIndex = 2;
            this.buttonX1.Text = "(F2) ثبـــــــت";
            this.buttonX1.Tooltip = "Insert";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);

            // 
            // ChangeFactorDateTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(690, 230);
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.groupPanel2);
            this.Controls.Add(this.groupPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeFactorDateTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تغییر تاریخ یا ساعت سند";
            this.Load += new System.EventHandler(this.ChangeFactorDateTime_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChangeFactorDateTime_KeyDown);
            this.groupPanel1.ResumeLayout(false);
            this.groupPanel1.PerformLayout();
            this.groupPanel2.ResumeLayout(false);
            this.groupPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Required designer variable.

        /// <summary>
        ///     The components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     The group panel 1.
        /// </summary>
        private GroupPanel groupPanel1;

        /// <summary>
        ///     The label 1.
        /// </summary>
        private Label label1;

        /// <summary>
        ///     The label 5.
        /// </summary>
        private Label label5;

        /// <summary>
        ///     The label 11.
        /// </summary>
        private Label label11;

        /// <summary>
        ///     The label 12.
        /// </summary>
        private Label label12;

        /// <summary>
        ///     The label 9.
        /// </summary>
        private Label label9;

        /// <summary>
        ///     The label 10.
        /// </summary>
        private Label label10;

        /// <summary>
        ///     The label 2.
        /// </summary>
        private Label label2;

        /// <summary>
        ///     The label 3.
        /// </summary>
        private Label label3;

        /// <summary>
        ///     The group panel 2.
        /// </summary>
        private GroupPanel groupPanel2;

        /// <summary>
        ///     The label 4.
        /// </summary>
        private Label label4;

        /// <summary>
        ///     The label 8.
        /// </summary>
        private Label label8;

        /// <summary>
        ///     The masked text box 1.
        /// </summary>
        private MaskedTextBox maskedTextBox1;

        /// <summary>
        ///     The calendar 2.
        /// </summary>
        private WindowsFormsControlLibrary1.Calendar calendar2;

        /// <summary>
        ///     The label 6.
        /// </summary>
        private Label label6;

        /// <summary>
        ///     The masked text box 2.
        /// </summary>
        private MaskedTextBox maskedTextBox2;

        /// <summary>
        ///     The button x 1.
        /// </summary>
        private ButtonX buttonX1;

        /// <summary>
        ///     The label 7.
        /// </summary>
        private Label label7;

        /// <summary>
        ///     The masked text box 3.
        /// </summary>
        private MaskedTextBox maskedTextBox3;

        #endregion
    }
}
